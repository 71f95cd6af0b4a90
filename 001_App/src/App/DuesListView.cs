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

        private void DuesListView_SizeChanged(object x, SizeChangedEventArgs y) {
            DuesListView.Log.Info(ResourceStrings.GetString(2130863422));
            GridView @as = this.duesListView.View as GridView;
            if (y.WidthChanged && (@as.Columns.Count > 0)) {
                for (int by = 0; by < Math.Min(this.columnWidthRatios.Length, @as.Columns.Count); by++) {
                    @as.Columns[by].Width = this.ActualWidth * this.columnWidthRatios[by];
                }
            }
            DuesListView.Log.Info(ResourceStrings.GetString(2130863593));
        }

        private void DuesListView_MouseDoubleClick(object x, MouseButtonEventArgs y) {
            DuesListView.Log.Info(ResourceStrings.GetString(2130861518));
            CalendarService.DTO.DuesDTO @as = ((FrameworkElement) y.OriginalSource).DataContext as CalendarService.DTO.DuesDTO;
            if ((@as != null) && (@as.Id > 0L)) {
                this.ShowDuesEditWindow(DuesService.GetDues(@as.Id));
            }
            DuesListView.Log.Info(ResourceStrings.GetString(2130861492));
        }

        private void ShowDuesEditWindow(CalendarService.DTO.DuesDTO x) {
            DuesListView.Log.Info(ResourceStrings.GetString(2130863571));
            DuesEditWindow y = new DuesEditWindow(CurrentApp.GetMainWindow(), x);
            y.ShowInTaskbar = false;
            y.ShowDialog();
            DuesListView.Log.Info(ResourceStrings.GetString(2130863542));
        }

        private void RefreshButton_Click(object x, RoutedEventArgs y) {
            DuesListView.Log.Info(ResourceStrings.GetString(2130863512));
            BackgroundWorker @as = new BackgroundWorker();
            @as.DoWork += new DoWorkEventHandler(this.RefreshWorker_DoWork);
            @as.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.RefreshWorker_RunWorkerCompleted);
            @as.RunWorkerAsync();
            DuesListView.Log.Info(ResourceStrings.GetString(2130844283));
        }

        private void RefreshWorker_DoWork(object x, DoWorkEventArgs y) {
            DuesListView.Log.Info(ResourceStrings.GetString(2130844253));
            bool @as = false;
            foreach (CalendarService.DuesSourceType by in DuesService.GetDuesSourceTypes(false)) {
                if (by.Selected && (by.DuesSourceName == ResourceStrings.GetString(2130844161)) && PayrollSource.GetInstance().ImportXeroDues()) {
                    @as = true;
                    break;
                }
                if (by.Selected && (by.DuesSourceName == ResourceStrings.GetString(2130844172)) && BankSource.GetInstance().SyncDuesReminders()) {
                    @as = true;
                    break;
                }
            }
            if (@as) {
                DuesService.Synchronize();
                DuesService.UpdateDues(this.DuesListCache.CopyToArray());
                DuesCache.GetInstance().Load();
            }
            DuesListView.Log.Info(ResourceStrings.GetString(2130844183));
        }

        private void RefreshWorker_RunWorkerCompleted(object x, RunWorkerCompletedEventArgs y) {
            DuesListView.Log.Info(ResourceStrings.GetString(2130844410));
            if (y.Error != null) {
                MessageBox.Show(y.Error.Message, LocalizedStrings.Text2130863314, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            DuesListView.Log.Info(ResourceStrings.GetString(2130844323));
        }

        private void DuesListView_Initialized(object x, EventArgs y) {
            DuesListView.Log.Info(ResourceStrings.GetString(2130844299));
            DuesCache.GetInstance().Load();
            ListViewSortBehavior.ApplyAutoSort(this.duesListView);
            DuesListView.Log.Info(ResourceStrings.GetString(2130844540));
        }

        private void DuesListView_ColumnHeaderClick(object x, RoutedEventArgs y) {
            DuesListView.Log.Info(ResourceStrings.GetString(2130858542));
            if (y.OriginalSource is GridViewColumnHeader) {
                ListViewSortBehavior.ToggleSort(x as ListView, y.OriginalSource as GridViewColumnHeader);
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
        internal Delegate ResolveDelegate(Type x, string y) {
            return Delegate.CreateDelegate(x, this, y);
        }

        [DebuggerNonUserCode, EditorBrowsable(EditorBrowsableState.Never), GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        void IComponentConnector.Connect(int x, object y) {
            switch (x) {
                case 1:
                    ((DuesListView) y).Initialized += new EventHandler(this.DuesListView_Initialized);
                    return;

                case 2:
                    ((Button) y).Click += new RoutedEventHandler(this.RefreshButton_Click);
                    return;

                case 3:
                    this.duesListView = (System.Windows.Controls.ListView) y;
                    this.duesListView.SizeChanged += new SizeChangedEventHandler(this.DuesListView_SizeChanged);
                    this.duesListView.MouseDoubleClick += new MouseButtonEventHandler(this.DuesListView_MouseDoubleClick);
                    this.duesListView.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(this.DuesListView_ColumnHeaderClick));
                    return;
            }
            this.contentLoaded = true;
        }
    }
}
