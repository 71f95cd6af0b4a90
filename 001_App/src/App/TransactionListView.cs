/*
 * Lists transactions from a shared cache in a WPF grid and lets the user filter by contact and
 * date range, resize and sort columns, and open a modal dialog to create, edit or duplicate a
 * transaction. The constructor seeds the current filter ids from the first option of each list.
 * OnViewInitialized loads the caches and attaches the handlers, and OnLoaded sets isViewLoaded,
 * which both filter handlers check before doing anything. A filter change calls
 * DataService.ApplyFilter and then refreshes the transaction cache. Dispose removes the handler
 * from the shared filter list.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CalendarService.DTO;
using log4net;
using System.Linq;
using CalendarService;
using System.Windows.Threading;

namespace App
{
    /// <summary>
    /// Interaction logic for TransactionListView.xaml
    /// </summary>
    public sealed partial class TransactionListView : Grid, IDisposable
    {
        private readonly static ILog log = LogManager.GetLogger("TransactionList");
        private TransactionDTO contextTransaction;
        public TransactionListView()
        {
            // Seeding with the first option's Id means that selecting that option later does not
            // pass the id check in OnDateRangeChanged, so it does not apply the filter again.
            if( DateRangeFilter.Count > 0 )
            {
                this.currentDateRangeId = DateRangeFilter[0].Id;
            }

            // This seed is only compared in OnFilterChanged, against Contact.Id of options that
            // have a contact.
            if (FilterOptions.Count > 0)
            {
                this.currentFilterId = FilterOptions[0].Id ;
            }
            
            InitializeComponent();
        }

        /// <summary>
        /// Each read goes to the TransactionCache singleton, and the view stores no copy of the
        /// list.
        /// </summary>
        public ObservableBulkList<TransactionDTO> TxnListCache
        {
            get
            {
                return TransactionCache.GetInstance().GetTransactions();
            }
        }

        public ObservableBulkList<FilterOption> FilterOptions
        {
            get
            {
                // Each access asks DataService again, so event attach and detach both go through
                // this getter.
                return DataService.GetContactFilterOptions();
            }
        }

        public List<FilterOption> DateRangeFilter
        {
            get
            {
                return DataService.GetDateRangeOptions();
            }
        }

        /// <summary>
        /// The finalizer also unsubscribes by calling Dispose.
        /// </summary>
        ~TransactionListView()
        {
            Dispose();
        }

        /// <summary>
        /// Detaches from the shared filter list, so it no longer keeps this view alive.
        /// </summary>
        public void Dispose()
        {
            FilterOptions.CollectionChanged -= OnFilterOptionsChanged;
        }

        /// <summary>
        /// Attaches the filter handlers and the auto-sort once the XAML has built the boxes and
        /// the list, and loads the transactions and the items the New/Open gate counts.
        /// </summary>
        private void OnViewInitialized(object sender, EventArgs e)
        {
            // Both caches are refreshed with false here, while the filter handlers refresh with
            // true.
            TransactionCache.GetInstance().Refresh(false);
            ItemCache.GetInstance().Refresh(false);
            // OnFilterOptionsChanged restores the selection when the shared option list changes.
            FilterOptions.CollectionChanged += OnFilterOptionsChanged;
            FilterBox.SelectionChanged += OnFilterChanged;
            DateRangeBox.SelectionChanged += OnDateRangeChanged;
            ListViewSortBehavior.ApplyAutoSort(TransactionList);
        }

        /// <summary>
        /// One ratio per column index. The first two are 0 because those columns get fixed pixel
        /// widths, and the other six add up to 1.0, so together they fill the rest of the width.
        /// </summary>
        private double[] columnWidthRatios = new double[] { 0, 0, 0.10, 0.25, 0.15, 0.20, 0.15, 0.15 };

        /// <summary>
        /// Manage the width of columns in relation to the actual width of the control.
        /// </summary>
        private void OnListSizeChanged(object sender, SizeChangedEventArgs e)
        {
            log.Info("Entering SizeChanged");

            GridView gridView = TransactionList.View as GridView;
            // Only width changes resize the columns, and a grid with no columns is left alone.
            if (e.WidthChanged && gridView.Columns.Count > 0)
            {
                gridView.Columns[0].Width = 20;
                gridView.Columns[1].Width = 25;

                // The bound stops at whichever is shorter, the ratio table or the column list, so
                // extra columns keep their width.
                for (int i = 2; i < Math.Min(this.columnWidthRatios.Length, gridView.Columns.Count); i++)
                {
                    // The 45 is the 20 + 25 fixed pixels. For example, with ActualWidth 845 there
                    // are 800 left, so column 3 gets 0.25 × 800 = 200.
                    gridView.Columns[i].Width = (this.ActualWidth - 45) * this.columnWidthRatios[i];
                }
            }

            log.Info("Exiting SizeChanged");
        }

        /// <summary>
        /// Open the transaction dialog without a transaction.
        /// </summary>
        private void OnNewTransactionClick(object sender, RoutedEventArgs e)
        {
            log.Info("Entering Create Deposit");

            ShowTransactionDialog(null);

            log.Info("Exiting Create Deposit");
        }

        /// <summary>
        /// Edit By Double click
        /// </summary>
        private void OnTransactionDoubleClick(object sender, MouseButtonEventArgs e)
        {
            log.Info("Entering Edit Transaction");

            // The DataContext of the clicked element is a TransactionDTO only on a row, so
            // double-clicking a header or empty space does nothing.
            TransactionDTO selectedObjectForEdit = ((FrameworkElement)e.OriginalSource).DataContext as TransactionDTO;

            if (selectedObjectForEdit != null)
            {
                // The row only supplies the Id, and the full detail is loaded again from
                // DataService before editing.
                ShowTransactionDialog(DataService.GetTransactionDetail(selectedObjectForEdit.Id));
            }

            log.Info("Exiting Edit Transaction");
        }

        /// <summary>
        /// Method to show the modal edit fialog for the specif transaction.
        /// </summary>
        /// <param name="selectedTransaction"></param>
        private void ShowTransactionDialog(TransactionDetailDTO selectedTransaction)
        {
            log.Info("Entering Edit Transaction modal dialog");

            // With no items in ItemCache the dialog is not opened and only a message is shown.
            // New, Edit and Duplicate all pass through this check.
            if ( ItemCache.GetInstance().Items().Count == 0 )
            {
                MessageBox.Show(LocalizedStrings.GetText2130849324());
            }
            else
            {
                Window owner = CurrentApp.GetInstance();

                TransactionDetailWindow modal = new TransactionDetailWindow(owner, selectedTransaction);
                modal.ShowInTaskbar = false;
                // ShowDialog blocks until the modal window is closed.
                modal.ShowDialog();
            }

            log.Info("Exiting Edit Transaction modal dialog");
        }

        /// <summary>
        /// Sort by column.
        /// </summary>
        private void OnColumnHeaderClick(object sender, RoutedEventArgs e)
        {
            log.Info("Enter GridViewColumnHeaderRoutedEventHandler");

            GridViewColumnHeader column = e.OriginalSource as GridViewColumnHeader;
            if (column != null)
            {
                // The ListView is taken from sender, and the sort is toggled on the clicked
                // header.
                ListViewSortBehavior.ToggleSort(sender as ListView, e.OriginalSource as GridViewColumnHeader);
                log.Info("Exit GridViewColumnHeaderRoutedEventHandler");
            }
        }

        /// <summary>
        /// If filter is changed rebind fileter
        /// </summary>
        private void OnFilterChanged(object sender, SelectionChangedEventArgs e)
        {
            log.Info("Entering SelectionChangedEventHandler");

            FilterOption selectedFilter = this.FilterBox.SelectedItem as FilterOption;
            // Selection changes that happen before Loaded are ignored.
            if(selectedFilter != null && this.isViewLoaded)
            {
                // The selection is remembered even when nothing is reapplied, so
                // OnFilterOptionsChanged can restore it.
                lastSelectedFilter = selectedFilter;
                // Options without a contact always reapply. A contact option reapplies only if its
                // Contact.Id differs from the last applied one, so choosing contact 7 twice in a
                // row applies it once.
                if(selectedFilter.Contact == null || selectedFilter.Contact != null && currentFilterId != selectedFilter.Contact.Id)
                {
                    DataService.ApplyFilter(selectedFilter);
                    TransactionCache.GetInstance().Refresh(true);
                    // The remembered id is Contact.Id for contact options and the option's own Id
                    // otherwise.
                    currentFilterId = selectedFilter.Contact == null ? selectedFilter.Id : selectedFilter.Contact.Id;
                }
            }

            log.Info("Exiting SelectionChangedEventHandler");

        }

        private FilterOption lastSelectedFilter;
        private bool isViewLoaded;
        private long currentFilterId;
        private long currentDateRangeId;

        private void OnFilterOptionsChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Options are matched by Id, not by reference, because the refreshed list may hold new
            // instances. Setting SelectedItem raises OnFilterChanged.
            foreach (var v in FilterOptions)
            {
                if (lastSelectedFilter != null)
                {
                    if(v.Id == lastSelectedFilter.Id)
                    {
                        this.FilterBox.SelectedItem = v;
                        break;
                    }
                }
            }

            // If nothing is selected and no Id matched, the first option is chosen.
            if(FilterBox.SelectedItem == null && FilterOptions != null && FilterOptions.Count > 0)
            {
                FilterBox.SelectedItem = FilterOptions[0];
            }
        }

        /// <summary>
        /// Create Payment
        /// </summary>
        private void OnCreatePaymentClick(object sender, RoutedEventArgs e)
        {
            log.Info("Entering Create Payment");

            // The type is looked up by its string key, and a payment uses the "CreateCheck" type.
            TransactionType transactionType = TransactionCache.GetInstance().FindTransactionType("CreateCheck");

            CreateTransaction(transactionType);

            log.Info("Exiting Create Payment");
        }

        /// <summary>
        /// Create Deposit TYpe
        /// </summary>
        private void OnCreateDepositClick(object sender, RoutedEventArgs e)
        {
            log.Info("Entering Create Deposit");

            TransactionType transactionType = TransactionCache.GetInstance().FindTransactionType("CreateDeposit");

            CreateTransaction(transactionType);

            log.Info("Exiting Create Deposit");
        }

        /// <summary>
        /// Create Transaction for type.
        /// </summary>
        /// <param name="transactionType"></param>
        private void CreateTransaction(TransactionType transactionType)
        {
            log.Info("Entering Create Transaction of type");

            // The owner is taken from CurrentApp so the dialog opens over the app window.
            Window owner = CurrentApp.GetInstance();

            if (ItemCache.GetInstance().Items().Count == 0)
            {
                MessageBox.Show(LocalizedStrings.GetText2130849324());
            }
            else
            {
                // Unlike New, which passes null, this passes an empty detail with only its type
                // set.
                TransactionDetailDTO selectedObjectForEdit = new TransactionDetailDTO();

                selectedObjectForEdit.TransactionType = transactionType;
                TransactionDetailWindow modal = new TransactionDetailWindow(owner, selectedObjectForEdit);
                modal.ShowInTaskbar = false;
                modal.ShowDialog();
            }

            log.Info("Exiting Create Transaction of type");
        }

        private void OnListPreviewMouseButton(object sender, MouseButtonEventArgs e)
        {
            log.Info("Entering Right mouse down");
            TransactionDTO selectedObjectForEdit = ((FrameworkElement)e.OriginalSource).DataContext as TransactionDTO;

            // A right-click that is not on a row marks the event handled, forgets the remembered
            // row and disables Duplicate.
            if (e.ChangedButton == MouseButton.Right && selectedObjectForEdit == null)
            {
                e.Handled = true;
                this.contextTransaction = null;
                this.DuplicateMenuItem.IsEnabled = false;
            }
            else if (selectedObjectForEdit != null)
            {
                this.contextTransaction = selectedObjectForEdit;
                this.DuplicateMenuItem.IsEnabled = true;
            }
            log.Info("Exit Right mouse down");
        }

        private void OnDuplicateClick(object sender, RoutedEventArgs e)
        {
            if (this.contextTransaction != null)
            {
                // The full detail is loaded from the stored row's Id.
                TransactionDetailDTO txn = DataService.GetTransactionDetail(this.contextTransaction.Id);

                // The remembered row is cleared, so Duplicate does nothing until another row is
                // clicked.
                this.contextTransaction = null;

                // The header Id becomes Guid.Empty and every line and payment Id becomes 0, so the
                // copy carries none of the source's ids.
                txn.Id = Guid.Empty;
                // The title gets a localized prefix in front of the source title.
                txn.Title = LocalizedStrings.GetText2130853729() + txn.Title;

                foreach (var line in txn.LineItems)
                {
                    line.Id = 0;
                }
                foreach (var pmt in txn.PaymentDetails)
                {
                    pmt.Id = 0;
                }

                // The copy goes through ShowTransactionDialog, so the item check also applies to
                // it.
                this.ShowTransactionDialog(txn);
            }
        }

        private void OnDateRangeChanged(object sender, SelectionChangedEventArgs e)
        {
            FilterOption selectedFilter = this.DateRangeBox.SelectedItem as FilterOption;
            // Date-range options are compared by their own Id only, so choosing the current range
            // again does nothing.
            if (selectedFilter != null && this.isViewLoaded && currentDateRangeId != selectedFilter.Id )
            {
                 DataService.ApplyFilter(selectedFilter);
                TransactionCache.GetInstance().Refresh( true );
                currentDateRangeId = selectedFilter.Id;
 
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // From here on the filter handlers react to selection changes.
            this.isViewLoaded = true;
        }
    }
}
