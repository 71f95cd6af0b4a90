/*
 * Backs the dialog for editing tax codes. It splits the loaded codes into two lists: simple codes
 * and group codes, which have a non-empty GroupTax. Each list is shown in its own grid, and the
 * lists' change events record new and removed rows. A group row's three combo boxes, in grid
 * columns 3 to 5, pick simple codes whose rates are summed into column 2. On Save, removed codes
 * are written first, then every named row of both lists, and the tax code cache is reloaded.
 * Closing or cancelling only reloads the cache, so unsaved edits are thrown away.
 */
namespace App {
    using System;
    using System.Collections.ObjectModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Controls.Primitives;
    using System.Windows.Threading;
    using System.Collections.Generic;
    using System.Linq;
    using CalendarService;
    using System.ComponentModel;
    using System.Collections.Specialized;
    using log4net;

    /// <summary>
    /// Interaction logic for TaxCodeSetupView.xaml
    /// </summary>
    public sealed partial class TaxCodeWindow : DialogWindowBase {

        static readonly ILog log = LogManager.GetLogger(ResourceStrings.rd(2130889555));

        /// <summary>
        /// Holds the simple tax codes (those with no group parts) and is the ItemsSource of
        /// TaxTypeGrid. Group rows pick their parts from this list.
        /// </summary>
        private ObservableCollection<TaxCode> taxCodeList = new ObservableCollection<TaxCode>();

        public ObservableCollection<TaxCode> TaxTypeList {
            get { return taxCodeList; }
        }

        /// <summary>
        /// Holds the group tax codes. Each one's GroupTax is rebuilt from the three combo boxes on
        /// save.
        /// </summary>
        private ObservableCollection<TaxCode> groupTaxCodeList = new ObservableCollection<TaxCode>();

        public ObservableCollection<TaxCode> GroupTaxTypeList {
            get { return groupTaxCodeList; }
        }
        /// <summary>
        /// Removed rows already known to the store, flagged inactive and kept until Save. They are
        /// never written if the dialog is closed or cancelled.
        /// </summary>
        private List<TaxCode> toDeleteCodes = new List<TaxCode>();

        /// <summary>
        /// Detaches the two change handlers. Any exception is swallowed, because finalizers run on
        /// the finalizer thread, where a throw would end the process.
        /// </summary>
        ~TaxCodeWindow() {
            try {
                this.TaxTypeList.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(this.TaxTypeRows_CollectionChanged);
                this.GroupTaxTypeList.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(this.GroupTaxTypeRows_CollectionChanged);
            }
            catch {
            }
        }

        public TaxCodeWindow(Window owner) {
            log.Info(ResourceStrings.rd(2130889358));

            this.Owner = owner;

            this.InitializeComponent();


            // Passes true, as ReloadTaxCodeCache does; the list is read once here and split by
            // whether GroupTax has at least one entry.
            foreach (TaxCode taxcode in DataService.GetAllTaxCodeList(true)) {
                if (taxcode.GroupTax != null && taxcode.GroupTax.Count > 0) {
                    this.GroupTaxTypeList.Add(taxcode);
                }
                else {
                    this.TaxTypeList.Add(taxcode);
                }
            }

            TaxTypeGrid.ItemsSource = this.TaxTypeList;
            // Handlers are attached only after the initial fill, so loaded codes are not run
            // through the Add branch that resets IsActive and CanDelete.
            this.TaxTypeList.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(this.TaxTypeRows_CollectionChanged);
            this.GroupTaxTypeList.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(this.GroupTaxTypeRows_CollectionChanged);

            log.Info(ResourceStrings.rd(2130889585));
        }

        private void Ellipse_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            log.Info(ResourceStrings.rd(2130858275));

            // Leaving by this control saves nothing; the cache is reloaded so other views do not
            // keep edits made in this dialog.
            ReloadTaxCodeCache();

            log.Info(ResourceStrings.rd(2130858258));
            this.Close();
        }

        private void OnSaveExitButtonClicked(object sender, RoutedEventArgs e)
        {
            log.Info(ResourceStrings.rd(2130860998));

            // When any row fails validation, nothing is saved and the dialog stays open.
            if (ValidItems()) {
                if (this.toDeleteCodes.Count > 0) {
                    // Deletions are sent in their own call before the updates; these codes were
                    // flagged IsActive = false when their rows were removed.
                    DataService.SaveTaxCodes(this.toDeleteCodes.ToArray());
                }

                List<TaxCode> removeTaxTypes = new List<TaxCode>();
                // handle the group Tax
                for (int i = 0; i < this.groupTaxCodeList.Count; ++i) {

                    DataGridRow nr = CellEventHelper.GetRow(GroupTaxGrid, i);

                    // One slot per picker column. A slot with no selection stays null, so picking
                    // A (5) and B (2) in the first and third combos gives GroupTax [A, null, B].
                    TaxCode[] taxcodeList = new TaxCode[3];


                    // Columns 3, 4 and 5 hold the three component combo boxes; j - 3 maps them to
                    // slots 0 to 2.
                    for (int j = 3; j < 6; ++j) {

                        DataGridCell ccCell = CellEventHelper.GetCell(GroupTaxGrid, nr, j);

                        ComboBox cmb = CellEventHelper.FindDescendant<ComboBox>(ccCell);

                        if (cmb != null) {
                            if (cmb.SelectedItem != null) {
                                TaxCode tc = cmb.SelectedItem as TaxCode;
                                if (tc != null) {
                                    taxcodeList[j - 3] = tc;
                                    // Update flag if taxcode is not null
                                    tc.IsUsedInGroupTax = true;
                                }
                            }
                        }
                    }
                    this.groupTaxCodeList[i].GroupTax = taxcodeList;
                    // Rows with a blank name are left out of the save. Validation only lets such
                    // rows through when their rate is 0.
                    if (!String.IsNullOrWhiteSpace(this.groupTaxCodeList[i].CodeName)) {
                        removeTaxTypes.Add(this.groupTaxCodeList[i]);
                    }
                }

                foreach (TaxCode taxCode in this.taxCodeList) {
                    if (!String.IsNullOrWhiteSpace(taxCode.CodeName)) {
                        removeTaxTypes.Add(taxCode);
                    }
                }

                // A single call writes both the named group codes and the named simple codes.
                DataService.SaveTaxCodes(removeTaxTypes.ToArray());
                ReloadTaxCodeCache();
                this.Close();
            }

            e.Handled = true;

            log.Info(ResourceStrings.rd(2130860968));
        }

        /**
         * Checks to make sure all rows of tax rates have names, if not shows
         * a message box asking the user to type in a name
         */
        private Boolean ValidItems() {
            log.Info(ResourceStrings.rd(2130858432));

            Boolean retVal = true;
            foreach (TaxCode code in this.TaxTypeList) {
                // A blank name passes when the rate is exactly 0, so empty rows added by the grid
                // do not block saving.
                if (String.IsNullOrWhiteSpace(code.CodeName) && code.TaxRate != 0) {
                    MessageBox.Show(LocalizedStrings.GetText2130852824(), LocalizedStrings.GetText2130850827(), MessageBoxButton.OK, MessageBoxImage.Hand);
                    retVal = false;
                }
            }

            foreach (TaxCode code in this.GroupTaxTypeList) {
                if (String.IsNullOrWhiteSpace(code.CodeName) && code.TaxRate != 0) {
                    MessageBox.Show(LocalizedStrings.GetText2130852824(), LocalizedStrings.GetText2130850827(), MessageBoxButton.OK, MessageBoxImage.Hand);
                    retVal = false;
                }
            }

            log.Info(ResourceStrings.rd(2130858400));
            return retVal;
        }

        private void OnCancelClick(object sender, RoutedEventArgs e) {
            log.Info(ResourceStrings.rd(2130858431));

            ReloadTaxCodeCache();

            log.Info(ResourceStrings.rd(2130859619));

            this.Close();
        }

        /// <summary>
        /// Re-reads the tax code list and refreshes the shared item cache. Failures are swallowed
        /// so that closing the dialog cannot throw.
        /// </summary>
        private void ReloadTaxCodeCache()
        {
            log.Info(ResourceStrings.rd(2130859590));

            try
            {
                DataService.GetAllTaxCodeList(true);
                ItemCache.GetInstance().Refresh(true);
            }
            catch
            {

            }

            log.Info(ResourceStrings.rd(2130859566));
        }

        private void deleteRows(object sender, ExecutedRoutedEventArgs e) {
            log.Info(ResourceStrings.rd(2130859541));

            // Only the grid's Delete command is checked. Any answer but Yes marks the event
            // handled, so the delete does not reach the grid.
            if (e.Command == DataGrid.DeleteCommand) {
                if (MessageBox.Show(LocalizedStrings.GetText2130850451(), LocalizedStrings.GetText2130852351(), MessageBoxButton.YesNo) != MessageBoxResult.Yes) {
                    e.Handled = true;
                }
            }

            log.Info(ResourceStrings.rd(2130859720));
        }

        /// <summary>
        /// Splits the grid's new width, less 45, evenly over all columns but one, then sets the
        /// last column to 20. For example, a width of 445 with 5 columns gives (445 - 45) / 4 = 100
        /// for each column, and the last is then set to 20. With a single column, that column first
        /// gets the full width and is then set to 20.
        /// </summary>
        private void onSizingColumn(object sender, SizeChangedEventArgs e) {
            log.Info(ResourceStrings.rd(2130859706));

            DataGrid dg = sender as DataGrid;
            if (e.WidthChanged && dg != null) {
                double colWidth = e.NewSize.Width;
                if (dg.Columns.Count > 1) {
                    colWidth = (e.NewSize.Width - 45) / (dg.Columns.Count - 1);
                }
                for (int i = 0; i < dg.Columns.Count; ++i) {
                    dg.Columns[i].Width = colWidth;
                }
                dg.Columns[dg.Columns.Count - 1].Width = 20;
                e.Handled = true;
            }
            log.Info(ResourceStrings.rd(2130859877));
        }

        private void TaxTypeRows_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            log.Info(ResourceStrings.rd(2130889509));

            // Rows added through the grid become active and deletable.
            if (e.Action == NotifyCollectionChangedAction.Add) {
                foreach (TaxCode tc in e.NewItems) {
                    tc.IsActive = true;
                    tc.CanDelete = true;
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove) {
                foreach (TaxCode tc in e.OldItems) {
                    //Set flag as inactive to delete records at later stage when save button is clicked
                    if (tc.TaxCodeId > 0) {
                        tc.IsActive = false;
                        this.toDeleteCodes.Add(tc);
                    }
                }
            }

            log.Info(ResourceStrings.rd(2130889498));
        }

        private void GroupTaxTypeRows_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            log.Info(ResourceStrings.rd(2130889678));

            if (e.Action == NotifyCollectionChangedAction.Add) {
                foreach (TaxCode tc in e.NewItems) {
                    tc.IsActive = true;
                    tc.CanDelete = true;
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove) {
                foreach (TaxCode tc in e.OldItems) {
                    //Set flag as inactive to delete records at later stage when save button is clicked
                    if (tc.TaxCodeId >= 0) {
                        tc.IsActive = false;
                        this.toDeleteCodes.Add(tc);
                    }
                }
            }

            log.Info(ResourceStrings.rd(2130889608));
        }

        private void DataGridCell_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DataGridCell cell = sender as DataGridCell;
            // A single press or a typed character starts editing the cell right away.
            CellEventHelper.BeginCellEdit(cell, e);
        }

        private void DataGridCell_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            DataGridCell cell = sender as DataGridCell;
            CellEventHelper.BeginCellEdit(cell, e);
        }

        private void comboBox_MouseDown(object sender, MouseButtonEventArgs e)
        {
            log.Info(ResourceStrings.rd(2130864044));

            ComboBox cmb = sender as ComboBox;
            if (cmb != null) {
                CellEventHelper.FindAncestor<DataGridCell>(cmb);
                // Opens the list on the first click, and marks the click handled so the press goes
                // no further.
                cmb.IsDropDownOpen = true;
                e.Handled = true;
            }

            log.Info(ResourceStrings.rd(2130863203));
        }

        private void comboBox_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            log.Info(ResourceStrings.rd(2130888769));

            int columnIndex;
            TaxCode taxCode;

            ComboBox combo = sender as ComboBox;
            // The sender's own row is the one recalculated; all three pickers of that row are
            // read, not just the one that changed.
            DataGridRow nr = CellEventHelper.FindAncestor<DataGridRow>(combo);
            double val = 0;
            for (columnIndex = 3; columnIndex < 6; ++columnIndex) {
                DataGridCell rr = CellEventHelper.GetCell(GroupTaxGrid, nr, columnIndex);

                ComboBox cmb = CellEventHelper.FindDescendant<ComboBox>(rr);

                if (cmb != null) {
                    if (cmb.SelectedItem != null) {
                        taxCode = cmb.SelectedItem as TaxCode;
                        if (taxCode != null) {
                            // Empty pickers add nothing, so choosing 5 and 2 with the third empty
                            // writes 7 into column 2.
                            val += taxCode.TaxRate;
                        }
                    }
                }
            }
            DataGridCell col = CellEventHelper.GetCell(GroupTaxGrid, nr, 2);
            CellWriter.WriteValue(col.Content, val);
            e.Handled = true;

            log.Info(ResourceStrings.rd(2130888752));
        }

        private void tax_Loaded(object sender, RoutedEventArgs e) {
            TaxCode taxDataContent;

            ComboBox combo = sender as ComboBox;

            // With no simple codes there is nothing to pick, so the combo box is disabled.
            if (this.TaxTypeList.Count == 0) {
                combo.IsEnabled = false;
            }
            if (sender != null && combo.Tag != null) {
                TaxCode taxCode = null;
                int columnIndex;
                // Tag gives the combo box's slot in GroupTax. A missing or non-numeric tag leaves
                // columnIndex at 0.
                int.TryParse(combo.Tag as string, out columnIndex);
                DataGridCell dataGridCell = CellEventHelper.FindAncestor<DataGridCell>(sender as ComboBox);
                if (dataGridCell != null) {
                    taxDataContent = dataGridCell.DataContext as TaxCode;
                    TaxCode groupTaxCode = null;
                    // A GroupTax with fewer entries than the index leaves the combo box empty.
                    if (taxDataContent != null && taxDataContent.GroupTax != null && taxDataContent.GroupTax.Count > columnIndex) {
                        groupTaxCode = taxDataContent.GroupTax[columnIndex];
                    }


                    if (groupTaxCode != null) {
                        foreach (TaxCode item in this.TaxTypeList) {
                            // The match is by TaxCodeId against TaxTypeList items, so the combo
                            // box holds the same objects that Save later flags and writes.
                            if (groupTaxCode.TaxCodeId == item.TaxCodeId) {
                                (sender as ComboBox).SelectedItem = item;
                                break;
                            }
                        }
                    }
                }
            }

            e.Handled = true;
        }

        private void DataGridCell_KeyDown(object sender, KeyEventArgs e)
        {
            // Lets Tab move out of an open combo box in the group grid.
            CellEventHelper.HandleTabInComboBox(GroupTaxGrid, sender, e);
        }

        private void GroupTaxTypeEdit_Loaded(object sender, RunWorkerCompletedEventArgs e)
        {
            // Recomputes TaxRate for every group row, not only the edited one. Each rate is reset
            // to 0 and then summed from that row's three pickers.
            for (int rowIndex = 0; rowIndex < this.groupTaxCodeList.Count; ++rowIndex)
            {
                int columnIndex;
                ComboBox cmb;
                DataGridRow dataGridRow = CellEventHelper.GetRow(GroupTaxGrid, rowIndex);
                this.groupTaxCodeList[rowIndex].TaxRate = 0;
                for (columnIndex = 3; columnIndex < 6; ++columnIndex)
                {
                    DataGridCell dataGridCell = CellEventHelper.GetCell(GroupTaxGrid, dataGridRow, columnIndex);
                    cmb = CellEventHelper.FindDescendant<ComboBox>(dataGridCell);

                    if (cmb != null)
                    {
                        if (cmb.SelectedItem != null)
                        {
                            TaxCode taxCode = cmb.SelectedItem as TaxCode;
                            if (taxCode != null)
                            {
                                this.groupTaxCodeList[rowIndex].TaxRate += taxCode.TaxRate;
                            }
                        }
                    }
                }

                DataGridCell col = CellEventHelper.GetCell(GroupTaxGrid, dataGridRow, 2);
                CellWriter.WriteValue(col.Content, this.groupTaxCodeList[rowIndex].TaxRate);
            }

        }

        private void GroupTaxTypeEdited(object sender, DataGridRowEditEndingEventArgs e)
        {
            // The worker has no DoWork handler; it is used only so that RunWorkerCompleted runs
            // later on the UI thread, after this row-edit event has returned, and then
            // recalculates the totals.
            BackgroundWorker asyncTimeSheetWorker = new BackgroundWorker();
            asyncTimeSheetWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(GroupTaxTypeEdit_Loaded);
            asyncTimeSheetWorker.RunWorkerAsync();
        }
    }
}
