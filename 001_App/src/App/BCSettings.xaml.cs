/*
 * Lets the user edit the categories, settings, additional charge labels and per-category note
 * templates of one transaction type, income or expense, and sends them back through DataService
 * when OK is pressed. The constructor loads every list, fills the checkboxes from the income or
 * expense half of the shared TransactionSettings, and only then attaches the collection handlers.
 * Those handlers mark rows added to the grids as active and deletable. Removed rows that already
 * have a stored id are marked inactive and moved into delete lists. OkClicked gathers the delete
 * lists, the current rows, the checkbox states and the notes map and saves them, while Cancel and
 * the mouse-up close without saving; all three paths call CloseModal, which fetches the lists
 * again, before Close.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CalendarService;
using log4net;

namespace App
{
    public sealed partial class TransactionSettingsWindow : DialogWindowBase
    {
        #region private members

        /// <summary>
        /// This class's TransactionSetiings
        /// </summary>
        private TransactionSettings transactionSettings;

        /// <summary>
        /// This class's TransactionType
        /// </summary>
        private TransactionType transactionType;

        private static readonly ILog log = LogManager.GetLogger(ResourceStrings.rd(2130891371));

        /// <summary>
        /// This class's categoryList
        /// </summary>
        private ObservableCollection<TransactionCategory> categoryList;

        /// <summary>
        /// Delete transactioncategory list
        /// </summary>
        private List<TransactionCategory> deleteCatList;

        /// <summary>
        /// Additional Charges
        /// </summary>
        public ObservableBulkList<AdditionalChargesLabel> AdditionalCharges;

        /// <summary>
        /// Deleted additional charges list
        /// </summary>
        private List<AdditionalChargesLabel> deleteAdditionalCharges;

        /// <summary>
        /// This class's transactiontype
        /// </summary>
        private TransactionType typeOfIncomeCategory;

        /// <summary>
        /// This class's notesTemplate
        /// </summary>
        private Dictionary<long, NotesTemplate> notesTemplateMap;

        /// <summary>
        /// This class's taxCodeList
        /// </summary>
        private List<TaxCode> taxCodeList;

        #endregion

        #region public properties

        /// <summary>
        /// Rows of the category grid, holding only categories of this window's transaction type;
        /// the constructor makes it the window's DataContext and watches its changes.
        /// </summary>
        public ObservableCollection<TransactionCategory> CategoryList
        {
            get
            {
                return categoryList;
            }
        }

        /// <summary>
        /// Gets the TransactionSettings.
        /// </summary>
        /// <returns></returns>
        public TransactionSettings GetSettings()
        {
            return transactionSettings;
        }

        /// <summary>
        /// Items for the tax code combo boxes: the placeholder from GetDefaultItemForTaxList first,
        /// then every tax code returned by DataService.GetAllTaxCodeList.
        /// </summary>
        public List<TaxCode> TaxCodeList
        {
            get
            {
                return taxCodeList;
            }
        }

        private TaxCode GetDefaultItemForTaxList()
        {
            // Placeholder meaning no tax code. Its id of -1 lets CategoryDeletedList see TaxCodeId
            // < 0 and store null instead of this object.
            TaxCode tax = new TaxCode();
            tax.TaxCodeId = -1;
            tax.CodeName = LocalizedStrings.GetText2130892861();

            return tax;
        }

        #endregion

        /// <summary>
        /// Without an argument the window opens on the income type.
        /// </summary>
        public TransactionSettingsWindow() : this(Constants.income)
        {
        }

        /// <summary>
        /// Opens the categories and settings of the transaction type named typeName
        /// (Constants.income or Constants.expense).
        /// </summary>
        public TransactionSettingsWindow(string typeName)
        {
            this.InitializeComponent();

            this.transactionSettings = DataService.GetTransactionSettings(true);
            List<TransactionType> types = DataService.GetTransactionTypes(true);
            // Both lookups compare type names ignoring case. First throws
            // InvalidOperationException when no type has the name, so typeName must match a stored
            // type.
            this.typeOfIncomeCategory = types.First(t => string.Compare(t.TypeName, Constants.income, true) == 0);
            this.transactionType = types.First(t => string.Compare(t.TypeName, typeName, true) == 0);
            // Only categories whose type id equals the opened type's id become rows, so the other
            // type's categories are neither shown nor saved by this window.
            this.categoryList = new ObservableCollection<TransactionCategory>(DataService.GetTransactionCategories(true).Where(c => c.TransactionType.TransactionTypeId == this.transactionType.TransactionTypeId));
            this.deleteCatList = new List<TransactionCategory>();
            this.AdditionalCharges = new ObservableBulkList<AdditionalChargesLabel>();
            this.AdditionalCharges.AddRange(DataService.GetAdditionalCharges(true).ToArray());
            this.deleteAdditionalCharges = new List<AdditionalChargesLabel>();
            // Keyed by EntityId, which ToolTipDisplay fills with the category id; ToDictionary
            // throws ArgumentException if two loaded templates share an EntityId.
            this.notesTemplateMap = DataService.GetNotesTemplates(true).ToDictionary(n => n.EntityId);
            // The placeholder goes in first so it heads the combo box list.
            this.taxCodeList = new List<TaxCode> { GetDefaultItemForTaxList() };
            this.taxCodeList.AddRange(DataService.GetAllTaxCodeList(true));

            // Income and expense share one TransactionSettings object. This comparison picks which
            // half of its fields the checkboxes show, and OkClicked repeats it to pick which half
            // they write back.
            if (this.transactionType.TransactionTypeId == this.typeOfIncomeCategory.TransactionTypeId)
            {
                LoadIncomeTS();
            }
            else
            {
                TypeTab.Header = Properties.Resources.ExpenseTab;
                LoadExpenseTS();
            }

            // The handlers are attached after the load, so the stored rows are not taken as added.
            this.DataContext = this.categoryList;
            // The additional charge labels fill the second grid and are not filtered by
            // transaction type.
            this.SecondaryGrid.DataContext = this.AdditionalCharges;
            this.CategoryList.CollectionChanged += new NotifyCollectionChangedEventHandler(CollectionChanged);
            this.AdditionalCharges.CollectionChanged += new NotifyCollectionChangedEventHandler(AdditionalChargesChanged);
        }

        /// <summary>
        /// Rows added to the charges grid become deletable. Removed rows with a stored id above
        /// zero are marked inactive and queued so OkClicked saves them as inactive, while removed
        /// rows that were never stored are simply dropped. Other actions, such as Replace or Reset,
        /// are ignored.
        /// </summary>
        private void AdditionalChargesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (AdditionalChargesLabel addCharge in e.NewItems)
                {
                    addCharge.CanDelete = true;
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                foreach (AdditionalChargesLabel addCharge in e.OldItems)
                {
                    if (addCharge.AdditionalChargesId > 0)
                    {
                        addCharge.IsActive = false;
                        deleteAdditionalCharges.Add(addCharge);
                    }
                }
            }
        }

        /// <summary>
        /// Building a new delegate for the same method on this instance removes the handler
        /// attached in the constructor, since delegates compare equal by target and method; any
        /// exception here is swallowed.
        /// </summary>
        ~TransactionSettingsWindow()
        {
            try
            {
                CategoryList.CollectionChanged -= new NotifyCollectionChangedEventHandler(CollectionChanged);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Closes the same way as CancelClicked, without saving any edits.
        /// </summary>
        private void MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            log.Info(ResourceStrings.rd(2130858275));

            this.CloseModal();

            log.Info(ResourceStrings.rd(2130858258));
            this.Close();
        }

        #region Public methods

        /// <summary>
        /// Get deleted category list
        /// </summary>
        /// <param name="tlist"></param>
        /// <param name="aList"></param>
        private void NotesTemplateDeletedList(List<TransactionCategory> tlist, List<TransactionCategory> aList)
        {
            // Copies to aList each category with a stored id, or failing that a non-blank
            // DisplayName_EN. In OkClicked tlist is deleteCatList, whose entries all have ids
            // above zero, so each of them is copied.
            foreach (TransactionCategory tran in tlist)
            {
                if (tran.TransactionCategoryId > 0)
                {
                    aList.Add(tran);
                }
                else if (!string.IsNullOrWhiteSpace(tran.DisplayName_EN))
                {
                    aList.Add(tran);
                }
            }
        }

        /// <summary>
        /// Get category delete list
        /// </summary>
        /// <param name="aCategoryList"></param>
        /// <param name="aList"></param>
        private void CategoryDeletedList(ObservableCollection<TransactionCategory> aCategoryList, List<TransactionCategory> aList)
        {
            // Appends every current row worth saving: rows with a stored id, and new rows with a
            // non-blank CategoryName. A new row left with a blank name is skipped and so is not
            // saved.
            foreach (TransactionCategory tran in aCategoryList)
            {
                // Clears the tax code when the placeholder (id -1) is chosen or the category is
                // not balance-sheet relevant, so a saved category holds either a real tax code or
                // null. This happens before the name check, so skipped rows are cleared too.
                if ((tran.InternalTaxCode != null && tran.InternalTaxCode.TaxCodeId < 0)
                    || !tran.IsBalanceSheetRelevant)
                    tran.InternalTaxCode = null;
                if (tran.TransactionCategoryId > 0)
                {
                    aList.Add(tran);
                }
                else if (!string.IsNullOrWhiteSpace(tran.CategoryName))
                {
                    aList.Add(tran);
                }
            }
        }

        /// <summary>
        /// Saves in a fixed order: categories, then settings, then additional charges, then note
        /// templates, and closes only after all of them have been sent. The closing log entry is
        /// written whether or not saving took place.
        /// </summary>
        private void OkClicked(object sender, RoutedEventArgs e)
        {
            if (CanSaveBCSettings())
            {
                // Save or Update Transaction Category list
                log.Info(ResourceStrings.rd(2130860998));

                // One list carries both the deleted (inactive) and the current (active)
                // categories, so a single SaveTransactionCategories call writes them all; when
                // both are empty, nothing is sent.
                List<TransactionCategory> deletedCatList = new List<TransactionCategory>();

                NotesTemplateDeletedList(deleteCatList, deletedCatList);

                CategoryDeletedList(this.CategoryList, deletedCatList);

                if (deletedCatList.Count > 0)
                {
                    DataService.SaveTransactionCategories(deletedCatList.ToArray());
                }

                //Save or update TransactionSettings
                if (this.transactionType.TransactionTypeId == this.typeOfIncomeCategory.TransactionTypeId)
                {
                    UpdateIncomeTS();
                }
                else
                {
                    UpdateExpenseTS();
                }

                // The whole settings object is saved, including the other type's half, which still
                // holds the values loaded in the constructor.
                DataService.SaveSettings(this.transactionSettings);

                //Save or update Additional Charges labels list
                List<AdditionalChargesLabel> addChargeList = new List<AdditionalChargesLabel>();
                // IsActive is set again here, so each queued label goes out inactive and each
                // label still in the grid goes out active, all in one list.
                foreach (AdditionalChargesLabel charge in deleteAdditionalCharges)
                {
                    charge.IsActive = false;
                    addChargeList.Add(charge);
                }
                foreach (AdditionalChargesLabel charge in AdditionalCharges)
                {
                    charge.IsActive = true;
                    addChargeList.Add(charge);
                }
                DataService.SaveAdditionalCharges(addChargeList);

                // Flushes the text box into the map for the category still selected.
                // ToolTipDisplay otherwise stores text only when the selection changes, so without
                // this the last edited note would not be saved.
                this.SaveNotesTemplate();

                List<NotesTemplate> templateList = new List<NotesTemplate>();

                foreach (NotesTemplate Note in this.notesTemplateMap.Values)
                {
                    // Templates whose text is blank are not sent.
                    if (!string.IsNullOrWhiteSpace(Note.TemplateText))
                    {
                        templateList.Add(Note);
                    }
                }

                DataService.SaveNotesTemplates(templateList);

                // CloseModal runs only after every save call has returned.
                this.CloseModal();

                this.Close();

                e.Handled = true;
            }

            log.Info(ResourceStrings.rd(2130860968));
        }

        /// <summary>
        /// Validates the form
        /// </summary>
        /// <returns></returns>
        private bool CanSaveBCSettings()
        {
            // Returns true, so OkClicked saves whenever OK is pressed.
            return true;
        }

        private void CloseModal()
        {
            // Calls the category, type, settings, charges and template getters again with true and
            // discards the results. An exception from any of them is swallowed and skips the
            // remaining calls, so closing still goes ahead.
            log.Info(ResourceStrings.rd(2130859590));

            try
            {
                DataService.GetTransactionCategories(true);
                DataService.GetTransactionTypes(true);
                DataService.GetTransactionSettings(true);
                DataService.GetAdditionalCharges(true);
                DataService.GetNotesTemplates(true);
            }
            catch
            {
            }

            log.Info(ResourceStrings.rd(2130859566));
        }

        /// <summary>
        /// Closes without sending anything to DataService; the delete lists and pending edits are
        /// not saved.
        /// </summary>
        private void CancelClicked(object sender, RoutedEventArgs e)
        {
            log.Info(ResourceStrings.rd(2130858431));

            this.CloseModal();

            log.Info(ResourceStrings.rd(2130859619));

            this.Close();
        }

        /// <summary>
        /// Spreads the width of the datagrid over its columns
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataGridSizeChanged(object sender, SizeChangedEventArgs e)
        {
            log.Info(ResourceStrings.rd(2130859706));

            DataGrid dataGrid = sender as DataGrid;

            // Only width changes are handled; height changes leave the columns alone.
            if (e.WidthChanged && dataGrid != null)
            {
                double columnWidth = e.NewSize.Width;
                if (dataGrid.Columns.Count > 1)
                {
                    // Spreads the width minus 45 over every column but the last, which is then
                    // fixed at 20. Example: a width of 445 with 5 columns gives (445 - 45) / 4 =
                    // 100 for each of the first four.
                    columnWidth = (e.NewSize.Width - 45) / (dataGrid.Columns.Count - 1);
                }
                for (int i = 0; i < dataGrid.Columns.Count; i++)
                {
                    dataGrid.Columns[i].Width = columnWidth;
                }
                dataGrid.Columns[dataGrid.Columns.Count - 1].Width = 20;
                e.Handled = true;
            }

            log.Info(ResourceStrings.rd(2130859877));
        }

        /// <summary>
        /// Asks for confirmation before a row is deleted
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataGridCanExecute(object sender, ExecutedRoutedEventArgs e)
        {
            log.Info(ResourceStrings.rd(2130859541));

            // Only the delete command asks for confirmation. Any answer but Yes marks the event
            // handled so the grid does not go on to remove the row, and the removal handlers never
            // see it.
            if (e.Command == DataGrid.DeleteCommand
                && MessageBox.Show(LocalizedStrings.GetText2130850451(), LocalizedStrings.GetText2130852351(), MessageBoxButton.YesNo) != MessageBoxResult.Yes)
            {
                e.Handled = true;
            }

            log.Info(ResourceStrings.rd(2130859720));
        }

        /// <summary>
        /// Collection Changed Listener
        /// </summary>
        /// <param name="e"></param>
        private void CollectionElementsPopulated(NotifyCollectionChangedEventArgs e)
        {
            // Runs only for Remove events. Rows with a stored id are marked inactive and kept in
            // deleteCatList for OkClicked, while rows that were never stored leave no trace.
            foreach (TransactionCategory transactionCategory in e.OldItems)
            {
                if (transactionCategory.TransactionCategoryId > 0)
                {
                    transactionCategory.IsActive = false;
                    this.deleteCatList.Add(transactionCategory);
                }
            }
        }

        /// <summary>
        /// Collection Changed Listener
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            log.Info(ResourceStrings.rd(2130888320));

            // New rows take this window's transaction type, so a category added in the expense
            // window is saved as an expense category; they also become active and deletable.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (TransactionCategory transCat in e.NewItems)
                {
                    transCat.TransactionType = this.transactionType;
                    transCat.IsActive = true;
                    transCat.CanDelete = true;
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                this.CollectionElementsPopulated(e);
            }
            log.Info(ResourceStrings.rd(2130888572));
        }

        private void DataGrid_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DataGridCell cell = sender as DataGridCell;
            // Passes the cell, or null when the sender is not a cell, together with the click to
            // CellEventHelper.BeginCellEdit.
            CellEventHelper.BeginCellEdit(cell, e);
        }

        private void DataGrid_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            DataGridCell cell = sender as DataGridCell;
            CellEventHelper.BeginCellEdit(cell, e);
        }

        private void MessageDisplayDecsCheckboxChecked(object sender, RoutedEventArgs e)
        {
            // Keeps the two count boxes opposite: the double box takes the reverse of the single
            // box's state. The next handler does the same the other way round, so exactly one
            // count is chosen.
            if (SingleChargeCheckBox.IsChecked == true)
                DoubleChargeCheckBox.IsChecked = false;
            else
                DoubleChargeCheckBox.IsChecked = true;
        }

        private void MessageDisplayDecsCheckboxChecked2(object sender, RoutedEventArgs e)
        {
            if (DoubleChargeCheckBox.IsChecked == true)
                SingleChargeCheckBox.IsChecked = false;
            else
                SingleChargeCheckBox.IsChecked = true;
        }

        private void SelectionIsChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            if (comboBox != null)
            {
                // RemovedItems holds the category selected before, if any. It goes to
                // ToolTipDisplay with the new selection so the note text follows the selection.
                TransactionCategory removedItem = null;
                if (e.RemovedItems.Count > 0)
                {
                    removedItem = e.RemovedItems[0] as TransactionCategory;
                }
                TransactionCategory selectedItem = comboBox.SelectedItem as TransactionCategory;
                this.ToolTipDisplay(removedItem, selectedItem);
            }
        }

        /// <summary>
        /// Keeps the notes of the previous category and shows those of the selected one
        /// </summary>
        /// <param name="removedItem"></param>
        /// <param name="selectedItem"></param>
        private void ToolTipDisplay(TransactionCategory removedItem, TransactionCategory selectedItem)
        {
            //Save the current text note and display the saved notes

            if (removedItem != null
                && this.notesTemplateMap.ContainsKey(removedItem.TransactionCategoryId))
            {
                // Stores the text box contents under the previous category's id, updating its
                // template when one exists; otherwise a new active template keyed by that id is
                // created below.
                this.notesTemplateMap[removedItem.TransactionCategoryId].TemplateText = NotesTextBox.Text;
            }
            else if (removedItem != null)
            {
                NotesTemplate notesTemplate = new NotesTemplate();
                notesTemplate.EntityId = removedItem.TransactionCategoryId;
                notesTemplate.EntityType = ResourceStrings.rd(2130865009);
                notesTemplate.IsActive = true;
                notesTemplate.TemplateText = NotesTextBox.Text;

                this.notesTemplateMap[removedItem.TransactionCategoryId] = notesTemplate;
            }

            if (selectedItem != null
                && this.notesTemplateMap.ContainsKey(selectedItem.TransactionCategoryId))
            {
                // Shows the selected category's stored note, or an empty box when it has none. A
                // null selection leaves the text as it is, which SaveNotesTemplate relies on when
                // it passes null.
                NotesTextBox.Text = this.notesTemplateMap[selectedItem.TransactionCategoryId].TemplateText;
            }
            else if (selectedItem != null)
            {
                NotesTextBox.Text = string.Empty;
            }
        }

        /// <summary>
        /// Keeps the notes of the selected category
        /// </summary>
        private void SaveNotesTemplate()
        {
            // Passes the selected category as the removed item and null as the new selection,
            // which stores the text box contents in the map without changing the box.
            if (this.CategoryComboBox.SelectedItem != null)
            {
                TransactionCategory selectedItem = this.CategoryComboBox.SelectedItem as TransactionCategory;
                this.ToolTipDisplay(selectedItem, null);
            }
            if (this.CategoryComboBox.SelectedItem != null)
            {
                TransactionCategory selectedItem = this.CategoryComboBox.SelectedItem as TransactionCategory;
                this.ToolTipDisplay(selectedItem, null);
            }
        }

        /// <summary>
        /// Shows the income Transaction Settings
        /// </summary>
        private void LoadIncomeTS()
        {
            chkRoundOff.IsChecked = transactionSettings.EnableRoundOffIncome;
            AgentInfoCheckBox.IsChecked = transactionSettings.IncludeAgentInfoIncome;
            // A count below 2, including 0 or a negative value, shows as a single charge, and 2 or
            // more as double. Example: a stored 3 ticks the double box, and UpdateIncomeTS later
            // writes it back as 2.
            if (transactionSettings.AdditionalChargesCountIncome < 2)
            {
                SingleChargeCheckBox.IsChecked = true;
                DoubleChargeCheckBox.IsChecked = false;
                return;
            }
            SingleChargeCheckBox.IsChecked = false;
            DoubleChargeCheckBox.IsChecked = true;
        }

        /// <summary>
        /// Shows the expense Transaction Settings
        /// </summary>
        private void LoadExpenseTS()
        {
            // Same as LoadIncomeTS, but reads the expense fields of the shared settings.
            chkRoundOff.IsChecked = transactionSettings.EnableRoundOffExpense;
            AgentInfoCheckBox.IsChecked = transactionSettings.IncludeAgentInfoExpense;
            if (transactionSettings.AdditionalChargesCountExpense < 2)
            {
                SingleChargeCheckBox.IsChecked = true;
                DoubleChargeCheckBox.IsChecked = false;
                return;
            }
            SingleChargeCheckBox.IsChecked = false;
            DoubleChargeCheckBox.IsChecked = true;
        }

        /// <summary>
        /// Update the Transaction Settings
        /// </summary>
        private void UpdateExpenseTS()
        {
            // The count is written as 1 unless the double box is ticked, so this method only ever
            // saves 1 or 2.
            transactionSettings.AdditionalChargesCountExpense = 1;
            if (DoubleChargeCheckBox.IsChecked == true)
            {
                transactionSettings.AdditionalChargesCountExpense = 2;
            }
            transactionSettings.IncludeAgentInfoExpense = AgentInfoCheckBox.IsChecked.Value;
            transactionSettings.EnableRoundOffExpense = chkRoundOff.IsChecked.Value;
        }

        /// <summary>
        /// Updates the Transaction Settings
        /// </summary>
        private void UpdateIncomeTS()
        {
            // Mirror of UpdateExpenseTS for the income fields of the shared settings.
            transactionSettings.AdditionalChargesCountIncome = 1;
            if (DoubleChargeCheckBox.IsChecked == true)
            {
                transactionSettings.AdditionalChargesCountIncome = 2;
            }
            transactionSettings.IncludeAgentInfoIncome = AgentInfoCheckBox.IsChecked.Value;
            transactionSettings.EnableRoundOffIncome = chkRoundOff.IsChecked.Value;
        }

        private void ComboBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            if (comboBox != null)
            {
                // The combo box sits inside a grid cell whose DataContext is the row's category,
                // and the chosen tax code is written straight into it. This includes the
                // placeholder, which CategoryDeletedList turns into null on save.
                DataGridCell cell = CellEventHelper.FindAncestor<DataGridCell>(sender as ComboBox);
                if (cell != null)
                {
                    TransactionCategory tc = cell.DataContext as TransactionCategory;
                    if (tc != null)
                        tc.InternalTaxCode = comboBox.SelectedItem as TaxCode;
                }
            }
        }

        /// <summary>
        /// Selects the comboboxitem
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TaxCodeComboBox_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cmb = sender as ComboBox;
            if (cmb != null)
            {
                DataGridCell cell = CellEventHelper.FindAncestor<DataGridCell>(sender as ComboBox);
                if (cell != null)
                {
                    TransactionCategory tc = cell.DataContext as TransactionCategory;
                    if (tc != null)
                    {
                        // Matches by TaxCodeId rather than by object, because the category's tax
                        // code need not be the same instance as the list entry. When the category
                        // has no tax code, nothing is selected.
                        foreach (TaxCode iciItem in cmb.ItemsSource)
                        {
                            if ((tc.InternalTaxCode != null) && (iciItem.TaxCodeId == tc.InternalTaxCode.TaxCodeId))
                            {
                                cmb.SelectedItem = iciItem;
                                break;
                            }
                        }
                    }
                }
            }
        }

        private void TaxCodeComboBox_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Tab handling is passed to CellEventHelper together with the category grid.
            CellEventHelper.HandleTabInComboBox(PrimaryGrid, sender, e);
        }

        private void TaxCodeComboBox_GotFocus(object sender, RoutedEventArgs e)
        {
            ComboBox cmb = sender as ComboBox;
            // Opens the list only when the combo box itself holds focus, not when focus lands on
            // one of its inner parts.
            if (cmb != null && cmb.IsFocused)
                cmb.IsDropDownOpen = true;
        }

        /// <summary>
        /// Selects the combobox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ComboBoxMouseDown(object sender, MouseButtonEventArgs e)
        {
            log.Info(ResourceStrings.rd(2130864044));

            ComboBox comboBox = sender as ComboBox;

            // A closed combo box is focused and opened on the first press, and marking the event
            // handled stops further processing of that press. An already open box receives the
            // press as usual.
            if (comboBox != null && comboBox.IsDropDownOpen == false)
            {
                comboBox.Focus();
                comboBox.IsDropDownOpen = true;
                e.Handled = true;
            }

            log.Info(ResourceStrings.rd(2130863203));
        }

        #endregion
    }
}
