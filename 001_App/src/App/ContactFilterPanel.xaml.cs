/*
 * Shows contacts in a grid-style ListView, with a filter selector above it. The filter options
 * come from ContactService2. Picking one applies a type filter and refreshes the list cache held
 * by ContactService. Double-clicking a contact opens its edit dialog, and double-clicking blank
 * list space opens an empty one. Each mouse press on a contact row stores that contact in
 * _contactRef. The context-menu handlers read _contactRef to open new task, appointment, sales
 * order or receipt dialogs for that contact. The initialization handler attaches the selection
 * handler, selects the first filter, and enables auto-sort, and Dispose removes the options
 * subscription.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using System.Collections.ObjectModel;
using CalendarService;
using CalendarService.DTO;
using log4net;

namespace App
{
	public sealed partial class ContactFilterPanel : Grid, IDisposable
	{
        private static readonly ILog _logger = LogManager.GetLogger("BusinessCalendarApp.CotnactListPanel");

        /// <summary>
        /// Set by the mouse-down handler and read by the New* handlers, which do nothing while it
        /// is null. A right click on empty space clears it, but a left click on empty space leaves
        /// the previous contact in place.
        /// </summary>
        private ContactRefDTO _contactRef;
        /// <summary>
        /// Fractions of the list width for the first five columns, summing to 1.0. For example, a
        /// 1000 px list gives 100, 200, 200, 200 and 300 px, and any further columns keep their own
        /// width.
        /// </summary>
        private double[] columnWidthDistribution = { 0.1, 0.2, 0.2, 0.2, 0.3 };
        ObservableCollection<FilterOption> filterOptions = new ObservableCollection<FilterOption>();

        public ContactFilterPanel()
        {
            // The field is replaced before InitializeComponent runs, so the FilterOptions property
            // already returns the fetched collection while the markup loads.
            filterOptions = ContactService2.GetFilterOptions(true);
            InitializeComponent();
            // The constructor is done, and the component is created,
            // so now we subscribe to the event to refresh the table rows.
            filterOptions.CollectionChanged += FilterOptions_CollectionChanged;
        }
        
        public ObservableCollection<FilterOption> FilterOptions
        {
            get
            {
                return filterOptions;
            }
        }

        public ObservableCollection<ContactDTO> ContactListCache
        {
            get
            {
                // Nothing is cached in this panel, so each read asks ContactService for its
                // current collection.
                return ContactService.GetInstance().GetContacts();
            }
        }


        #region Handle data events

        public void Dispose()
        {
            // Removes only the constructor's subscription, and the SelectionChanged handler
            // attached during initialization stays attached.
            this.filterOptions.CollectionChanged -= FilterOptions_CollectionChanged;
        }

        /// <summary>
        /// Any add, remove or reset in the options rebinds the selector and jumps back to the first
        /// option. The event arguments are never read, which is why the initialization handler can
        /// pass null.
        /// </summary>
        private void FilterOptions_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            filterSelector.ItemsSource = this.FilterOptions;
            // If the index really changes, this raises SelectionChanged, which applies the filter
            // and reloads the contacts.
            filterSelector.SelectedIndex = 0;
        }

        # endregion


        #region Handle UI events

        /// <summary>
        /// Runs on every size change but resizes columns only when the width changed. It uses the
        /// ListView's ActualWidth rather than the new size carried in the event.
        /// </summary>
        private void SizeChanged(object sender, SizeChangedEventArgs e)
        {
            _logger.Info("ListView SizeChanged Started!");

            GridView gridView = contactListView.View as GridView;//Get Current GridView
            if (e.WidthChanged)//see if Width has changed
            {
                if (gridView.Columns.Count > 0)
                {
                    // The Math.Min bound keeps the loop inside both the fraction array and the
                    // column collection.
                    for (int i = 0; i < Math.Min(columnWidthDistribution.Length, gridView.Columns.Count); i++)
                    {
                        gridView.Columns[i].Width = contactListView.ActualWidth * columnWidthDistribution[i];
                    }

                }
            }

            _logger.Info("ListView SizeChanged Done!");
        }

        private void openNewContactCommandBinding_Executed(object sender, RoutedEventArgs e)
        {
            _logger.Info("OpenContactWindow: Started");
            OpenContactWindow(null);
            _logger.Info("OpenContactWindow: Done");
        }

        private void openContactCommandBinding_Executed(object sender, MouseButtonEventArgs e)
        {
            _logger.Info("openContactCommandBinding_Executed: Started");

            // identify the double clicked item
            ContactDTO contact = ((FrameworkElement)e.OriginalSource).DataContext as ContactDTO;
            // A double-click on a row finds a ContactDTO as DataContext, and the full detail is
            // then fetched by id before the dialog opens.
            if (contact != null)
            {
                ContactDetailDTO contactDetail = ContactService2.GetContactDetail(contact.Id);
                OpenContactWindow(contactDetail);
            }
            else
            {
                // Otherwise it climbs the visual tree to the nearest Control. A new-contact dialog
                // opens only when that Control is exactly a ListView or ScrollViewer, that is,
                // blank list space; subclasses of those types do not match.
                DependencyObject dep = (DependencyObject) e.OriginalSource;

                while((dep != null) && !(dep is Control))
                {
                    dep = VisualTreeHelper.GetParent(dep);
                }

                if(dep.GetType() == typeof(ListView) || dep.GetType() == typeof(ScrollViewer) )
                {
                    OpenContactWindow(null);
                }
            }

            _logger.Info("openContactCommandBinding_Executed: Done");


        }

        private void OpenContactWindow(ContactDetailDTO contactDetail)
        {
            _logger.Info("OpenContactWindow: Started");
            // open a new Window for the Contact Detail
            Window window = new ContactEditWindow(CurrentApp.GetActiveWindow(), contactDetail);
            window.ShowInTaskbar = false;
            window.ShowDialog();
            _logger.Info("OpenContactWindow: Done");


        }


        private void LvGridViewColumnHeaderClickedHandler(object sender, RoutedEventArgs e)
        {
            _logger.Info("GridViewColumnHeaderClickedHandler: Started");
            GridViewColumnHeader headerClicked = e.OriginalSource as GridViewColumnHeader;
            if (headerClicked != null)
            {
                // Sorting is handed to ListViewSortBehavior with the ListView that raised the
                // event and the clicked header. Clicks on other elements, where OriginalSource is
                // not a header, are ignored.
                ListViewSortBehavior.ToggleSort(sender as ListView, e.OriginalSource as GridViewColumnHeader);
            }
            
            _logger.Info("GridViewColumnHeaderClickedHandler: Done");
        }


        // context menu related event handling

        private void ContactViewContentMouseDownHandler(object sender, MouseButtonEventArgs e)
        {
            _logger.Info("ContactViewContentMouseDownHandler: Started");
            // identify the clicked item
            ContactDTO contact = ((FrameworkElement)e.OriginalSource).DataContext as ContactDTO;
            if (e.ChangedButton == MouseButton.Right && contact == null)
            {
                e.Handled = true;
                _contactRef = null;

            }
            else
            {
                if (contact != null)
                {
                    _contactRef = new ContactRefDTO();
                    _contactRef.Id = contact.Id;

                }
            }

            _logger.Info("ContactViewContentMouseDownHandler: Done");

        }

        private void NewTaskHandler(object sender, RoutedEventArgs e)
        {
            _logger.Info("NewTaskHandler: Started");

            if (_contactRef != null)
            {
                // The new task is linked to the stored contact with Id -1, and the two nulls are
                // passed straight to TaskDetailWindow.
                TaskDetailDTO taskDetail = new TaskDetailDTO();
                taskDetail.Contact = _contactRef;
                taskDetail.Id = -1;

                // open a new Window for the Task Detail
                Window window = new TaskDetailWindow(CurrentApp.GetActiveWindow(), 
                    taskDetail, null, null);
                window.ShowInTaskbar = false;
                window.ShowDialog();
            }

            _logger.Info("NewTaskHandler: Done");

        }

        private void NewAppointmentHandler(object sender, RoutedEventArgs e)
        {
            _logger.Info("NewAppointmentHandler: Started");

            if (_contactRef != null)
            {
                // Same pattern as NewTaskHandler: Id -1, the stored contact, and a modal window
                // with no taskbar entry.
                AppointmentDetailDTO appointmentDetail = new AppointmentDetailDTO();
                appointmentDetail.Contact = _contactRef;
                appointmentDetail.Id = -1;

                // open a new Window for the Appointment Detail
                Window window = new AppointmentDetailWindow(CurrentApp.GetActiveWindow(), appointmentDetail, null);
                window.ShowInTaskbar = false;
                window.ShowDialog();
            }

            _logger.Info("NewAppointmentHandler: Done");


        }

        private void ContactNewOrderHandler(object sender, RoutedEventArgs e)
        {
            _logger.Info("Create a new SalesOrder");
            // The transaction type is looked up by its code in the shared TransactionCache, and
            // the result is passed on unchecked.
            TransactionType transactionType = TransactionCache.GetInstance().FindTransactionType("SA");
            CreateNewTransaction(transactionType);
            _logger.Info("Done: Create a new SalesOrder");

        }

        private void ContactNewReceiptHandler(object sender, RoutedEventArgs e)
        {
            _logger.Info("Create a new Receipt");
            TransactionType transactionType =  TransactionCache.GetInstance().FindTransactionType("RS");
            CreateNewTransaction(transactionType);
            _logger.Info("Done: Create a new Receipt");
        }

        private void CreateNewTransaction(TransactionType transactionType)
        {
            _logger.Info("CreateNewTransaction: Started");
            // create a new transaction UI

            if (_contactRef != null)
            {
                TransactionDetailDTO transactionDetail = new TransactionDetailDTO();
                transactionDetail.Contact = _contactRef;
                // A new transaction gets Guid.Empty as its Id, together with the stored contact
                // and the chosen type.
                transactionDetail.Id = System.Guid.Empty;
                transactionDetail.TransactionType = transactionType;

                TransactionDetailWindow window = new TransactionDetailWindow(CurrentApp.GetActiveWindow(), transactionDetail);
                window.ShowInTaskbar = false;
                window.ShowDialog();
            }
            _logger.Info("CreateNewTransaction: Done");

        }


        private void FilterListSelectionChangedHandler(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            _logger.Info("FilterListSelectionChangedHandler: Started");
            // The order matters: the filter is applied first, then the cache is refreshed, and
            // only then is the list flagged as loaded. SelectedItem may be null if nothing is
            // selected, and it is passed on as is.
            FilterOption selectedFilterOption = filterSelector.SelectedItem as FilterOption;
            ContactService2.ApplyTypeFilter(selectedFilterOption);
            ContactService.GetInstance().Refresh(true);
            ContactService.GetInstance().IsContactListLoaded = true;
            _logger.Info("FilterListSelectionChangedHandler: Done");
        }


        /// <summary>
        /// Runs on the Grid's Initialized event despite the name, so the filter handler and
        /// auto-sort are attached once, after InitializeComponent has built filterSelector and
        /// contactListView. The loaded flag is cleared here and set again only after a filter
        /// selection fills the list cache; the first option is selected here, so the list loads.
        /// </summary>
        private void unloadedEventHandler(object sender, EventArgs e)
        {
            _logger.Info("ContactListPanel unloaded");

            ContactService.GetInstance().IsContactListLoaded = false;
            // attach the filter selection handler
            filterSelector.SelectionChanged += FilterListSelectionChangedHandler;
            // Called only after the handler above is attached, so the selection it triggers
            // reaches FilterListSelectionChangedHandler.
            FilterOptions_CollectionChanged(this, null);
            // Auto-sort is enabled once on the list view, and header clicks then toggle it through
            // LvGridViewColumnHeaderClickedHandler.
            ListViewSortBehavior.ApplyAutoSort(contactListView);
            _logger.Info("Done: ContactListPanel unloadedEventHandler");

        }

        # endregion private methods to handle event

   }
}
