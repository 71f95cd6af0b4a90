/*
 * Edits the list of payment methods in a grid and saves it through the data service. The
 * constructor copies the service's methods into an observable collection bound to the grid and
 * only then subscribes to its changes. After that, additions are marked active and deletable,
 * while deletions are marked inactive and kept in a separate list. Save sends the named rows plus
 * every deleted row in one call. Close, cancel and save all ask the service for the methods again
 * before closing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using log4net;
namespace App
{
    /**
     * <summary>
     * Interaction logic for PaymentMethodList.xaml
     * </summary>
     */
    public sealed partial class PaymentMethodWindow : DialogWindowBase
    {
        /**
         * <summary>
         * Log.
         * </summary>
         */
        static readonly ILog Log = LogManager.GetLogger(ResourceStrings.rd(2130840027));

        /**
         * <summary>
         * Payment methods shown in the grid.
         * </summary>
         */
        ObservableCollection<CalendarService.PaymentMethod> paymentMethods = new ObservableCollection<CalendarService.PaymentMethod>();

        /**
         * <summary>
         * Payment methods removed from the grid.
         * </summary>
         */
        List<CalendarService.PaymentMethod> removedPaymentMethods = new List<CalendarService.PaymentMethod>();

        /**
         * <summary>
         * Gets the collection of PaymentMethod.
         * </summary>
         */
        public ObservableCollection<CalendarService.PaymentMethod> PaymentMethodList { get { return paymentMethods; } }

        /**
         * <summary>
         * Constructor.
         * </summary>
         */
        public PaymentMethodWindow( Window owner )
        {
            Log.Info( ResourceStrings.rd(2130839818));
            Owner = owner;
            InitializeComponent();
            foreach( CalendarService.PaymentMethod paymentMethod in DataService.GetPaymentMethods( true ) )
            {
                this.paymentMethods.Add( paymentMethod );
            }

            PaymentGrid.ItemsSource = PaymentMethodList;
            // Rows loaded above do not pass through the change handler, because it is attached
            // only after the loop, so their IsActive and CanDelete values stay as the service gave
            // them.
            PaymentMethodList.CollectionChanged += OnPaymentMethodsChanged;
            Log.Info( ResourceStrings.rd(2130840051));
        }

        /**
         * <summary>
         * Destructor.
         * </summary>
         */
        ~PaymentMethodWindow()
        {
            // Detaching is wrapped so that any failure during finalization is ignored.
            try
            {
                PaymentMethodList.CollectionChanged -= OnPaymentMethodsChanged;
            }
            catch { };
        }

        void OnCloseClicked( object sender, MouseButtonEventArgs e )
        {
            Log.Info( ResourceStrings.rd(2130858275));
            RefreshPaymentMethods();
            Log.Info( ResourceStrings.rd(2130858258));
            Close();
        }

        void OnSaveClicked( object sender, RoutedEventArgs e )
        {
            Log.Info( ResourceStrings.rd(2130860998));
            List<CalendarService.PaymentMethod> paymentMethodsToSave = new List<CalendarService.PaymentMethod>();

            foreach( CalendarService.PaymentMethod paymentMethod in PaymentMethodList )
            {
                // Rows with a blank or whitespace name are left out of the save rather than
                // rejected.
                if( !String.IsNullOrWhiteSpace( paymentMethod.PaymentName ) )
                    paymentMethodsToSave.Add( paymentMethod );
            }

            // Deleted rows carry IsActive false from the change handler and go to the service
            // alongside the kept rows; they are added whatever their name.
            foreach( CalendarService.PaymentMethod paymentMethod in removedPaymentMethods )
            {
                paymentMethodsToSave.Add( paymentMethod );
            }

            DataService.SavePaymentMethods( paymentMethodsToSave.ToArray() );
            
            RefreshPaymentMethods();
            Close();
            e.Handled = true;
            Log.Info( ResourceStrings.rd(2130860968));
        }

        void OnCancelClicked( object sender, RoutedEventArgs e )
        {
            Log.Info( ResourceStrings.rd(2130858431));
            RefreshPaymentMethods();
            Log.Info( ResourceStrings.rd(2130859619));
            Close();
        }

        void RefreshPaymentMethods()
        {
            Log.Info( ResourceStrings.rd(2130859590));

            try
            {
                // The reloaded methods are not kept; any exception is swallowed so the callers
                // still reach Close.
                DataService.GetPaymentMethods( true );
            }
            catch { };

            Log.Info( ResourceStrings.rd(2130859566));
        }

        void OnGridPreviewExecuted( object sender, ExecutedRoutedEventArgs e )
        {
            Log.Info( ResourceStrings.rd(2130859541));

            if( e.Command == DataGrid.DeleteCommand )
            {
                // Any answer but Yes marks the command handled, which stops the grid from deleting
                // the row. On Yes the removal reaches the collection and the change handler
                // records it.
                if( System.Windows.MessageBox.Show( LocalizedStrings.GetText2130850451(), LocalizedStrings.GetText2130852351(), MessageBoxButton.YesNo ) != MessageBoxResult.Yes )
                    e.Handled = true;
            }

            Log.Info( ResourceStrings.rd(2130859720));
        }

        void OnGridSizeChanged( object sender, SizeChangedEventArgs e )
        {
            Log.Info( ResourceStrings.rd(2130859706));
            var grid = sender as DataGrid;

            if( e.WidthChanged && grid != null )
            {
                var columnWidth = e.NewSize.Width;

                // With N columns, the width minus 45 is split over N-1 shares. For example, 445
                // wide with 3 columns gives (445-45)/2 = 200 each, and the last column is then
                // fixed at 20, leaving 200, 200 and 20. A single column gets the full width and is
                // then set to 20.
                if( grid.Columns.Count > 1 )
                    columnWidth = ( e.NewSize.Width - 45 ) / ( grid.Columns.Count - 1 );

                for( int columnIndex = 0; columnIndex < grid.Columns.Count; ++columnIndex )
                    grid.Columns[ columnIndex ].Width = columnWidth;

                grid.Columns[ grid.Columns.Count - 1 ].Width = 20;

                e.Handled = true;
            }
            Log.Info( ResourceStrings.rd(2130859877));
        }

        void OnWindowLoaded( object sender, RoutedEventArgs e )
        {
            Log.Info( ResourceStrings.rd(2130839987));
            Log.Info( ResourceStrings.rd(2130839955));
        }

        void OnPaymentMethodsChanged( object sender, NotifyCollectionChangedEventArgs e )
        {
            Log.Info( ResourceStrings.rd(2130841202));

            switch( e.Action )
            {
                case NotifyCollectionChangedAction.Add:
                    // Rows added after construction, such as new rows entered in the grid, are
                    // switched on as active and deletable.
                    foreach( CalendarService.PaymentMethod paymentMethod in e.NewItems )
                    {
                        paymentMethod.IsActive = true;
                        paymentMethod.CanDelete = true;
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    // Removed rows are not dropped from the save: they are flagged inactive and
                    // kept so that Save can send them.
                    foreach( CalendarService.PaymentMethod paymentMethod in e.OldItems )
                    {
                        paymentMethod.IsActive = false;
                        this.removedPaymentMethods.Add( paymentMethod );
                    }
                    break;
            }
            Log.Info( ResourceStrings.rd(2130841133));
        }

        void OnCellPreviewMouseLeftButtonDown( object sender, MouseButtonEventArgs e )
        {
            var cell = sender as DataGridCell;
            // Both cell handlers pass the cell, which is null if the sender is not a DataGridCell,
            // to the shared helper together with the input event.
            CellEventHelper.BeginCellEdit( cell, e );
        }

        void OnCellPreviewTextInput( object sender, TextCompositionEventArgs e )
        {
            var cell = sender as DataGridCell;
            CellEventHelper.BeginCellEdit( cell, e );
        }
    }
}
