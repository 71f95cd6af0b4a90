using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using CalendarService.DTO;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace App
{
    /// <summary>
    /// Interaction logic for CompanySetting.xaml
    /// </summary>
    public partial class BankAccountsWindow : DialogWindowBase
    {
        private double[] colWidth = {
                0.20,	    // Account Number
                0.15,	    // Account Type
                0.12,	    // Bank Name
                0.13,	    // IFSC Code
                0.13,	    // SWIFT Code
                0.27	    // Bank Address
        };

        static private readonly log4net.ILog log = log4net.LogManager.GetLogger(
                    System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        //the bank accounts
        public System.Collections.ObjectModel.ObservableCollection<BankAccountDTO> accounts = new System.Collections.ObjectModel.ObservableCollection<BankAccountDTO>();

        //the deleted bank accounts
        private List<BankAccountDTO> deletedBankList = new List<BankAccountDTO>();

        public BankAccountsWindow(Window owner)
        {
            log.Info("Entering CompanySetting");
            this.Owner = owner;
            InitializeComponent();

            //grabbbing the data directly from cache
            foreach (BankAccountDTO bank in DataService.GetBankAccounts(true))
            {
                // The initial load is done before the handler is attached, so loaded accounts keep
                // their Ids and are not reset to new.
                accounts.Add(bank);
            }

            accountsDataGrid.ItemsSource = accounts;
            accounts.CollectionChanged += new NotifyCollectionChangedEventHandler(BankList_CollectionChanged);

            log.Info("Exiting CompanySetting");
        }

        #region Events Handling

        /// <summary>
        /// Close this dialog without saving
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Cancel this user input without updating
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnX_Click(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Handle the save button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void save(object sender, RoutedEventArgs e)
        {
            log.Info("Entering BUTTON_CLICK");
            SaveBankAccounts();
            e.Handled = true;
            log.Info("Exiting BUTTON_CLICK");
        }

        /// <summary>
        /// Extract all data, save it and close the dialog when it is valid
        /// </summary>
        private void SaveBankAccounts()
        {
            List<BankAccountDTO> list = new List<BankAccountDTO>();

            foreach (var bank in accounts)
            {
                // Rows kept are those that have a number, or an Id of 0 or more. Rows added in the
                // grid get Id 0, so a blank added row is still kept and then fails validation.
                if (!String.IsNullOrWhiteSpace(bank.AccountNumber) ||  bank.Id >= 0)
                {
                    //only append non-empty items
                    //non empty: 1 - anything with Number; 2 anything with non-negative ID (don't create new entries)
                    list.Add(bank);
                }
            }

            //stop if bank info is not valid
            if (validateBankInfo(list) == false)
                return;

            //save the deleted ones first
            if (deletedBankList.Count > 0)
            {
                // Deleted accounts are written only once the remaining rows pass validation, so a
                // dialog left without saving keeps them.
                DataService.SaveBankAccounts(deletedBankList.ToArray());
            }

            DataService.SaveBankAccounts(list.ToArray());
            this.Close();
        }

        /// <summary>
        /// saving the bank info.  More validation may be needed
        /// </summary>
        /// <param name="listToCheck"></param>
        /// <returns></returns>
        private bool validateBankInfo(List<BankAccountDTO> listToCheck)
        {
            log.Info("Entering validateBankInfo");
            bool isValid = true;

            foreach (BankAccountDTO account in listToCheck)
            {
                if (String.IsNullOrWhiteSpace(account.AccountNumber))
                {
                    MessageBox.Show(LocalizedStrings.GetText2130838689(), LocalizedStrings.GetText2130850827(),
                                        MessageBoxButton.OK, MessageBoxImage.Error);
                    // Every failing field of every account shows its own message, so several
                    // message boxes can appear before false is returned.
                    isValid = false;
                }

                if (account.BankAccountType == null)
                {
                    MessageBox.Show(LocalizedStrings.GetText2130838867(), LocalizedStrings.GetText2130850827(),
                                        MessageBoxButton.OK, MessageBoxImage.Error);
                    isValid = false;
                }
            }
            log.Info("Exiting validateBankInfo");
            return isValid;
        }


        /// <summary>
        /// Ask for confirmation before the grid deletes a row
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataGrid_DeletingCommand(object sender, ExecutedRoutedEventArgs e)
        {
            log.Info("Entering DataGrid_DeletingCommand");
            if (e.Command == DataGrid.DeleteCommand)
            {
                if (MessageBox.Show(LocalizedStrings.GetText2130850451(), LocalizedStrings.GetText2130852351(), MessageBoxButton.YesNo) != MessageBoxResult.Yes)
                {
                    // Marking the command handled cancels the grid's delete when the user does not
                    // answer Yes.
                    e.Handled = true;
                }

            }
            log.Info("Exiting DataGrid_DeletingCommand");
        }

        /// <summary>
        /// To handle the resize of the bank accounts
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            log.Info("Entering DataGrid_SizeChanged");
            var gridView = sender as DataGrid;
            // Non-short-circuit &: gridView is read before the null check only in the loop, so
            // this still works, but both sides are always evaluated.
            if (e.WidthChanged & gridView != null)
            {
                // remove the width of the delete column
                double col = e.NewSize.Width - 45;

                int i;
                for (i = 0; i < gridView.Columns.Count && i < colWidth.Length; i++)
                {
                    gridView.Columns[i].Width = col * colWidth[i];
                }

                // The last column is forced to 20 wide, even if the ratio loop just set it.
                gridView.Columns[gridView.Columns.Count - 1].Width = 20;
                e.Handled = true;
            }
            log.Info("Exiting DataGrid_SizeChanged");
        }

        /// <summary>
        /// Selecting All Text in a cell on a mouse click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClickAllText(object sender, MouseButtonEventArgs e)
        {
            DataGridCell dgc = sender as DataGridCell;
            CellEventHelper.BeginCellEdit(dgc, e);
        }

        /// <summary>
        /// Selecting All Text in a cell on First Selection event...
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectAllText(object sender, TextCompositionEventArgs e)
        {
            DataGridCell dgc = sender as DataGridCell;
            // Typing into a cell reuses the mouse-down helper, so the first keystroke is handled
            // like a click.
            CellEventHelper.BeginCellEdit(dgc, e);
        }

        /// <summary>
        /// Grab the new item added to DTO collection
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BankList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            log.Info("Entering BankList_CollectionChanged");

            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (BankAccountDTO newBank in e.NewItems)
                {
                    newBank.IsActive = true;
                    // An Id of 0 marks a new account; SaveBankAccounts keeps such rows because 0
                    // counts as a non-negative Id.
                    newBank.Id = 0;  // so it will be regared as new ones
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {

                //save it to the deleted list
                foreach (BankAccountDTO oldBank in e.OldItems)
                {
                    //saving it to deleted list only if it's existing ones
                    if (oldBank.Id > 0)
                    {
                        oldBank.IsActive = false;
                        deletedBankList.Add(oldBank);
                    }
                }
            }
            log.Info("Exiting BankList_CollectionChanged");
        }

        /// <summary>
        /// Navigate and using movement keys to move from one cell to another cell and if
        /// last column then from the last cell to first cell of next row
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataGrid_KeyUp(object sender, KeyEventArgs e)
        {
            log.Info("Entering DataGrid_KeyUp");
            DataGrid dataGrid = sender as DataGrid;
            if (e.Key == Key.Return || e.Key == Key.Tab)
            {



                DataGridCell current = CellEventHelper.FindAncestor<DataGridCell>(e.OriginalSource as FrameworkElement);
                DataGridRow currentRow = CellEventHelper.FindAncestor<DataGridRow>(current);
                // Only Enter or Tab in the last column moves focus on to the first cell of the
                // next row.
                if ((current != null && current.Column.DisplayIndex == dataGrid.Columns.Count - 1))
                {
                    // The layout is refreshed so the container for the next row exists before it
                    // is looked up.
                    dataGrid.UpdateLayout();
                    dataGrid.ItemContainerGenerator.IndexFromContainer(currentRow);
                    DataGridRow row = CellEventHelper.GetRow(dataGrid, currentRow.GetIndex() + 1);
                    if (row != null)
                    {
                        e.Handled = true;
                        // A row that is not yet visible is selected in place of the current row
                        // after committing, so the grid brings it into view; a visible row is
                        // edited directly.
                        if (row.IsVisible == false)
                        {
                            dataGrid.CommitEdit();
                            currentRow.IsSelected = false;
                            row.IsSelected = true;
                        }
                        else
                        {
                            e.Handled = true;
                            dataGrid.BeginEdit();
                        }
                        // The first column of the next row receives focus and is put into editing
                        // mode.
                        DataGridCell gridCell = CellEventHelper.GetCell(dataGrid, row, 0);
                        gridCell.Focus();
                        gridCell.IsEditing = true;
                    }
                }
            }
            log.Info("Exiting DataGrid_KeyUp");
        }
        #endregion
    }
}
