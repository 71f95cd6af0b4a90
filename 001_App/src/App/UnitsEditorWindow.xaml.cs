namespace App
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Linq;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using log4net;

    /// <summary>
    /// Interaction logic for UnitsEditorWindow.xaml
    /// </summary>
    public sealed partial class UnitsEditorWindow : DialogWindowBase
    {
        /// <summary>
        /// Define class for log4net
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Carry the unit of measure list
        /// </summary>
        public ObservableCollection<CalendarService.UnitOfMeasure> Units = new ObservableCollection<CalendarService.UnitOfMeasure>();

        /// <summary>
        /// List contains all the UOM to be deactived after use clicks save button
        /// </summary>
        private List<CalendarService.UnitOfMeasure> deActivateUOMList = new List<CalendarService.UnitOfMeasure>();

        /// <summary>
        /// Initializes a new instance of the <see cref="UnitsEditorWindow" /> class.
        /// </summary>
        /// <param name="owner">Window class</param>
        public UnitsEditorWindow(Window owner)
        {
            // Loading happens before the CollectionChanged subscription below, so the units filled
            // in here are not re-marked active and never land in the deactivation list.
            Logger.Info(ResourceStrings.Resources("29B41B09-2040-4A61-9B5F-85ED274023A2"));
            this.Owner = owner;
            this.InitializeComponent();

            foreach (CalendarService.UnitOfMeasure v in DataService.GetUnitOfMeasure(false))
            {
                this.Units.Add(v);
            }
            
            UnitsGrid.ItemsSource = this.Units;
            // Subscribed only after the initial fill. From here on, every row the grid adds or
            // deletes passes through UOMCollectionChanged.
            this.Units.CollectionChanged += this.UOMCollectionChanged;
            Logger.Info(ResourceStrings.Resources("7C8885FD-D788-49B2-BA62-6DF1B4651C87"));
        }

        /// <summary>
        /// Destructor for unregister handler
        /// </summary>
        ~UnitsEditorWindow()
        {
            // The finalizer unhooks the handler and swallows any exception, so cleanup can never
            // throw on the finalizer thread.
            try
            {
                this.Units.CollectionChanged -= this.UOMCollectionChanged;
            }
            catch
            {
            }
        }

        /// <summary>
        /// The logic for Clicked if eliipse
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="arg">button event</param>
        private void EllipseMouseButtonUpEventHandler(object sender, System.Windows.Input.MouseButtonEventArgs arg)
        {
            Logger.Info(ResourceStrings.Resources("8F70F003-C453-4BFE-9B33-AADDC5CFC59F"));
            this.RefreshDataSource();
            Logger.Info(ResourceStrings.Resources("73CD2A70-9C6D-4BC6-AC3A-8B332A72ED64"));
            this.Close();
        }

        /// <summary>
        /// Button save clicked logic
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event handler parameter</param>
        private void SaveButtonClicked(object sender, RoutedEventArgs e)
        {
            Logger.Info(ResourceStrings.Resources("B1AFC130-0EB1-4DEB-BBB2-9B160EEF1CC4"));
            // If any unit is blank, nothing is saved and the window stays open for correction.
            if (this.CheckToExecute())
            {
                // Deleted units are no longer in Units, so this call is the only one that persists
                // them, with IsActive already set to false. It runs before the save of the
                // remaining list.
                if(deActivateUOMList.Count>0)
                    DataService.SaveUnitsOfMeasure(deActivateUOMList);
                DataService.SaveUnitsOfMeasure(this.Units.ToList());
                this.RefreshDataSource();
                this.Close();
            }

            e.Handled = true;
            Logger.Info(ResourceStrings.Resources("98028C94-94FC-4A5C-8CC1-023C0E89A0A0"));
        }

        /// <summary>
        /// Check fields in the list empty or not
        /// </summary>
        /// <returns>true or false</returns>
        private bool CheckToExecute()
        {
            Logger.Info(ResourceStrings.Resources("F7E97ACB-A007-4AED-BC3C-99C38C15C2D7"));
            bool result = true;
            // There is no break, so an error box appears once for each blank unit, not once in
            // total.
            foreach (var v in this.Units)
            {
                if (string.IsNullOrWhiteSpace(v.Unit))
                {
                    MessageBox.Show(LocalizedStrings.GetText2130891555(), LocalizedStrings.GetText2130850827(), MessageBoxButton.OK, MessageBoxImage.Error);
                    result = false;
                }
            }

            Logger.Info(ResourceStrings.Resources("68AF8BE6-8D84-4FCC-8AE1-47D133348192"));
            return result;
        }

        /// <summary>
        /// Button cancel clicked
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="arg">button event</param>
        private void CancelButtonClicked(object sender, RoutedEventArgs arg)
        {
            Logger.Info(ResourceStrings.Resources("B9679247-9AE4-4989-AAA9-F57D98ADB9EC"));
            this.RefreshDataSource();
            Logger.Info(ResourceStrings.Resources("8B810430-8C38-4C93-90CB-414CEB722187"));
            this.Close();
        }

        /// <summary>
        /// Refresh method call when close is clicked
        /// </summary>
        private void RefreshDataSource()
        {
            Logger.Info(ResourceStrings.Resources("21621B5F-322F-44F2-B044-B3BC632E1EB3"));
            try
            {
                // The result is discarded and any exception is swallowed, so closing the window
                // always goes ahead.
                DataService.GetUnitOfMeasure(true);
            }
            catch
            {
            }

            Logger.Info(ResourceStrings.Resources("6E646326-8DE7-4912-99CF-670BA5378FED"));
        }

        /// <summary>
        /// Asks for confirmation before the delete command inside the data grid runs
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">executed command</param>
        private void CanDeleteCommand(object sender, ExecutedRoutedEventArgs e)
        {
            Logger.Info(ResourceStrings.Resources("7D64CF2C-40A5-48D5-B375-26F9A4CA233F"));
            // PreviewExecuted sees every routed command in the grid, and only DeleteCommand asks
            // for confirmation. Setting Handled stops the delete, so the row stays in Units and is
            // never deactivated.
            if (e.Command == DataGrid.DeleteCommand)
            {
                if (MessageBox.Show(LocalizedStrings.GetText2130850451(), LocalizedStrings.GetText2130852351(), MessageBoxButton.YesNo) != MessageBoxResult.Yes)
                {
                    e.Handled = true;
                }
            }

            Logger.Info(ResourceStrings.Resources("0D0D6A9D-6BC0-4774-A04A-E341B2B6710E"));
        }

        /// <summary>
        /// Windows size changed logic
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">arguments with new size and old size</param>
        private void WindowSizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            Logger.Info(ResourceStrings.Resources("DC29133A-B968-4C3A-ADB0-5F35D9DA6399"));
            DataGrid dataGrids = sender as DataGrid;
            if (e.WidthChanged && dataGrids != null)
            {
                double columnWidth = e.NewSize.Width;
                if (dataGrids.Columns.Count > 1)
                {
                    // The other columns share the width minus 45. For a 400 px grid with 2
                    // columns, the first is (400 - 45) / 1 = 355.
                    columnWidth = (e.NewSize.Width - 45) / (dataGrids.Columns.Count-1);
                }

                for (int i = 0; i < dataGrids.Columns.Count; i++)
                {
                    dataGrids.Columns[i].Width = columnWidth;
                }
                // The last column, the delete button column, is always forced back to 20 whatever
                // the loop set. With a single column, that column also ends at 20.
                dataGrids.Columns[dataGrids.Columns.Count - 1].Width = 20;
                e.Handled = true;
            }

            Logger.Info(ResourceStrings.Resources("11FF6F87-2427-4D99-8AF0-83733BFB1718"));
        }

        void UOMCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Logger.Info(ResourceStrings.Resources("44151B1F-C116-4B1A-87FA-1FB914CAA0FC"));
            // Rows added through the grid start active. Removed rows are flagged inactive and kept
            // so that Save can persist the deactivation.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (CalendarService.UnitOfMeasure item in e.NewItems)
                {
                    item.IsActive = true;
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                foreach (CalendarService.UnitOfMeasure item in e.OldItems)
                {
                    item.IsActive = false;
                    deActivateUOMList.Add(item);
                }
            }

            Logger.Info(ResourceStrings.Resources("1DA7C53B-DF56-41BE-A0BF-963C1D2272A9"));
        }
        #region Screen Helper

        private void cell_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Both cell handlers pass the cell and the event on to CellEventHelper. The cast yields
            // null if the sender is not a DataGridCell.
            DataGridCell cell = sender as DataGridCell;
            CellEventHelper.BeginCellEdit(cell, e);
        }

        private void cell_EditingElementPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            DataGridCell cell = sender as DataGridCell;
            CellEventHelper.BeginCellEdit(cell, e);
        }
        #endregion
    }
}
