namespace App {
    using log4net;
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Data;
    using System.Diagnostics;
    using System.Linq;
    using System.Net.NetworkInformation;
    using System.Printing;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Windows.Markup;

    public sealed class DuesListView : System.Windows.Controls.Grid, IComponentConnector {
        internal System.Windows.Controls.ListView duesListView;
        private bool contentLoaded;
        private double[] columnWidthRatios = new double[] { 0.4, 0.2, 0.2, 0.2 };
        private static readonly ILog Log = LogManager.GetLogger(ResourceStrings.GetString(2130863404));

        public DuesListView() {
            this.InitializeComponent();
        }

        private void DuesListView_SizeChanged(object sender, SizeChangedEventArgs e) {
            DuesListView.Log.Info(ResourceStrings.GetString(2130863422));
            GridView gridView = this.duesListView.View as GridView;
            if (e.WidthChanged && (gridView.Columns.Count > 0)) {
                for (int i = 0; i < Math.Min(this.columnWidthRatios.Length, gridView.Columns.Count); i++) {
                    gridView.Columns[i].Width = this.ActualWidth * this.columnWidthRatios[i];
                }
            }
            DuesListView.Log.Info(ResourceStrings.GetString(2130863593));
        }

        private void DuesListView_MouseDoubleClick(object sender, MouseButtonEventArgs e) {
            DuesListView.Log.Info(ResourceStrings.GetString(2130861518));
            CalendarService.DTO.DuesDTO dues = ((FrameworkElement) e.OriginalSource).DataContext as CalendarService.DTO.DuesDTO;
            if ((dues != null) && (dues.Id > 0L)) {
                this.ShowDuesEditWindow(DuesService.GetDues(dues.Id));
            }
            DuesListView.Log.Info(ResourceStrings.GetString(2130861492));
        }

        private void ShowDuesEditWindow(CalendarService.DTO.DuesDTO dues) {
            DuesListView.Log.Info(ResourceStrings.GetString(2130863571));
            DuesEditWindow window = new DuesEditWindow(CurrentApp.GetMainWindow(), dues);
            window.ShowInTaskbar = false;
            window.ShowDialog();
            DuesListView.Log.Info(ResourceStrings.GetString(2130863542));
        }

        private void RefreshButton_Click(object sender, RoutedEventArgs e) {
            DuesListView.Log.Info(ResourceStrings.GetString(2130863512));
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(this.RefreshWorker_DoWork);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.RefreshWorker_RunWorkerCompleted);
            worker.RunWorkerAsync();
            DuesListView.Log.Info(ResourceStrings.GetString(2130844283));
        }

        private void RefreshWorker_DoWork(object sender, DoWorkEventArgs e) {
            DuesListView.Log.Info(ResourceStrings.GetString(2130844253));
            bool sourceSynced = false;
            foreach (CalendarService.DuesSourceType sourceType in DuesService.GetDuesSourceTypes(false)) {
                if (sourceType.Selected && (sourceType.DuesSourceName == ResourceStrings.GetString(2130844161)) && PayrollSource.GetInstance().ImportXeroDues()) {
                    sourceSynced = true;
                    break;
                }
                if (sourceType.Selected && (sourceType.DuesSourceName == ResourceStrings.GetString(2130844172)) && BankSource.GetInstance().SyncDuesReminders()) {
                    sourceSynced = true;
                    break;
                }
            }
            if (sourceSynced) {
                DuesService.Synchronize();
                DuesService.UpdateDues(this.DuesListCache.CopyToArray());
                DuesCache.GetInstance().Load();
            }
            DuesListView.Log.Info(ResourceStrings.GetString(2130844183));
        }

        private void RefreshWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            DuesListView.Log.Info(ResourceStrings.GetString(2130844410));
            if (e.Error != null) {
                MessageBox.Show(e.Error.Message, LocalizedStrings.Text2130863314, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            DuesListView.Log.Info(ResourceStrings.GetString(2130844323));
        }

        private void DuesListView_Initialized(object sender, EventArgs e) {
            DuesListView.Log.Info(ResourceStrings.GetString(2130844299));
            DuesCache.GetInstance().Load();
            ListViewSortBehavior.ApplyAutoSort(this.duesListView);
            DuesListView.Log.Info(ResourceStrings.GetString(2130844540));
        }

        private void DuesListView_ColumnHeaderClick(object sender, RoutedEventArgs e) {
            DuesListView.Log.Info(ResourceStrings.GetString(2130858542));
            if (e.OriginalSource is GridViewColumnHeader) {
                ListViewSortBehavior.ToggleSort(sender as ListView, e.OriginalSource as GridViewColumnHeader);
            }
            DuesListView.Log.Info(ResourceStrings.GetString(2130856440));
        }

        public ObservableBulkList<CalendarService.DTO.DuesDTO> DuesListCache {
            get {
                return DuesCache.GetInstance().GetDues();
            }
        }

        [GeneratedCode("PresentationBuildTasks", "4.0.0.0"), DebuggerNonUserCode]
        public void InitializeComponent() {
            if (!this.contentLoaded) {
                this.contentLoaded = true;
                Uri resourceLocator = new Uri(ResourceStrings.GetString(2130844460), UriKind.Relative);
                Application.LoadComponent(this, resourceLocator);
            }
        }

        [GeneratedCode("PresentationBuildTasks", "4.0.0.0"), DebuggerNonUserCode]
        internal Delegate ResolveDelegate(Type delegateType, string handler) {
            return Delegate.CreateDelegate(delegateType, this, handler);
        }

        [DebuggerNonUserCode, EditorBrowsable(EditorBrowsableState.Never), GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        void IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId) {
                case 1:
                    ((DuesListView) target).Initialized += new EventHandler(this.DuesListView_Initialized);
                    return;

                case 2:
                    ((Button) target).Click += new RoutedEventHandler(this.RefreshButton_Click);
                    return;

                case 3:
                    this.duesListView = (System.Windows.Controls.ListView) target;
                    this.duesListView.SizeChanged += new SizeChangedEventHandler(this.DuesListView_SizeChanged);
                    this.duesListView.MouseDoubleClick += new MouseButtonEventHandler(this.DuesListView_MouseDoubleClick);
                    this.duesListView.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(this.DuesListView_ColumnHeaderClick));
                    return;
            }
            this.contentLoaded = true;
        }
    }
}
