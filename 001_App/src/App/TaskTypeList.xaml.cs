/*
 * Edits the list of task types in a grid and saves it through the task service. The constructor
 * fills an observable collection bound to the grid from the service and then subscribes to its
 * changes. After that, additions are marked active and deletable, while deletions are marked
 * inactive and collected. Save first checks every row for a name, then sends the deleted rows and
 * the grid rows in two calls. Close, cancel and a successful save ask the service for the types
 * again before closing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Printing;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using log4net;
namespace App
{
    /**
     * <summary>
     * Interaction logic for TaskTypeList.xaml
     * </summary>
     */
    public sealed partial class TaskTypeWindow : DialogWindowBase
    {
        /**
         * <summary>
         * Log.
         * </summary>
         */
        static readonly ILog Log = LogManager.GetLogger(ResourceStrings.rd(2130894710));

        /**
         * <summary>
         * The collection of TaskType.
         * </summary>
         */
        public ObservableCollection<CalendarService.TaskType> TaskTypes = new ObservableCollection<CalendarService.TaskType>();

        /**
         * <summary>
         * Task types removed from the grid.
         * </summary>
         */
        List<CalendarService.TaskType> removedTaskTypes = new List<CalendarService.TaskType>();

        /// <summary>
        /// Returns the task service's statuses as given, with nothing cached in this window.
        /// </summary>
        public List<CalendarService.TaskStatus> GetTaskStatuses() { return TaskService.GetTaskStatuses(); }

        /**
         * <summary>
         * Constructor.
         * </summary>
         */
        public TaskTypeWindow( Window owner )
        {
            Log.Info( ResourceStrings.rd(2130892190));
            Owner = owner;
            InitializeComponent();
            foreach( CalendarService.TaskType taskType in TaskService.GetTaskTypes( true ) )
            {
                this.TaskTypes.Add( taskType );
            }

            TaskTypeGrid.ItemsSource = TaskTypes;
            // Types loaded above do not pass through the change handler, since it is attached
            // after the loop, so their IsActive and CanDelete values stay as the service returned
            // them.
            TaskTypes.CollectionChanged += OnTaskTypesChanged;
            Log.Info( ResourceStrings.rd(2130889282));
        }

        /**
         * <summary>
         * Destructor.
         * </summary>
         */
        ~TaskTypeWindow()
        {
            try
            {
                // Detaching is wrapped so that any failure during finalization is ignored.
                TaskTypes.CollectionChanged -= OnTaskTypesChanged;
            }
            catch { };
        }

        void OnCloseClicked( object sender, MouseButtonEventArgs e )
        {
            Log.Info( ResourceStrings.rd(2130858275));
            RefreshTaskTypes();
            Log.Info( ResourceStrings.rd(2130858258));
            Close();
        }

        void OnSaveClicked( object sender, RoutedEventArgs e )
        {
            Log.Info( ResourceStrings.rd(2130860998));
            // Nothing is saved and the window stays open while any row lacks a name; the event is
            // marked handled either way.
            if( ValidateTaskTypes() )
            {
                // Deleted rows go in their own call, made only when there are some, before the
                // call with the rows still in the grid.
                if( removedTaskTypes.Count > 0 )
                    TaskService.SaveTaskTypes( removedTaskTypes.ToArray() );

                // All rows in the grid are sent.
                TaskService.SaveTaskTypes( TaskTypes.ToArray<CalendarService.TaskType>() );
                RefreshTaskTypes();
                Close();
            }
            e.Handled = true;
            Log.Info( ResourceStrings.rd(2130860968));
        }

        bool ValidateTaskTypes()
        {
            Log.Info( ResourceStrings.rd(2130858432));
            bool isValid = true;

            foreach( CalendarService.TaskType taskType in TaskTypes )
            {
                // The loop does not stop at the first blank name, so three unnamed rows raise
                // three error boxes before false is returned.
                if( String.IsNullOrWhiteSpace( taskType.TypeName ) )
                {
                    System.Windows.MessageBox.Show( LocalizedStrings.GetText2130846305(), LocalizedStrings.GetText2130850827(), MessageBoxButton.OK, MessageBoxImage.Error );
                    isValid = false;
                }
            }
            Log.Info( ResourceStrings.rd(2130858400));
            return isValid;
        }

        void OnCancelClicked( object sender, RoutedEventArgs e )
        {
            Log.Info( ResourceStrings.rd(2130858431));
            RefreshTaskTypes();
            Log.Info( ResourceStrings.rd(2130859619));
            Close();
        }

        void RefreshTaskTypes()
        {
            Log.Info( ResourceStrings.rd(2130859590));

            try
            {
                // The reloaded types are discarded; a failure is swallowed so Close still runs
                // after it.
                TaskService.GetTaskTypes( true );
            }
            catch { };

            Log.Info( ResourceStrings.rd(2130859566));
        }
      

        void OnGridPreviewExecuted( object sender, ExecutedRoutedEventArgs e )
        {
            Log.Info( ResourceStrings.rd(2130859541));

            if( e.Command == DataGrid.DeleteCommand )
            {
                // Answering anything but Yes marks the delete handled, and the grid keeps the row.
                // On Yes the removal passes through the change handler, which records it.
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

                // For a 305-wide grid with 2 columns, the first column gets (305-45)/1 = 260 and
                // the last is then forced to 20.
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
        }

        void OnTaskTypesChanged( object sender, NotifyCollectionChangedEventArgs e )
        {
            Log.Info( ResourceStrings.rd(2130889253));

            switch( e.Action )
            {
                case NotifyCollectionChangedAction.Add:
                    // Rows added after construction, for example new grid rows, start active and
                    // deletable.
                    foreach( CalendarService.TaskType taskType in e.NewItems )
                    {
                        taskType.IsActive = true;
                        taskType.CanDelete = true;
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    // Removed rows are flagged inactive and remembered so Save can send them to
                    // the service instead of losing them.
                    foreach( CalendarService.TaskType taskType in e.OldItems )
                    {
                        taskType.IsActive = false;
                        removedTaskTypes.Add( taskType );
                    }
                    break;
            }
            Log.Info( ResourceStrings.rd(2130889243));
        }

        void OnCellPreviewMouseLeftButtonDown( object sender, MouseButtonEventArgs e )
        {
            var cell = sender as DataGridCell;
            // The cell is null when the sender is not a DataGridCell; it is passed to the helper
            // as it is, together with the mouse or text event.
            CellEventHelper.BeginCellEdit( cell, e );
        }

        void OnCellPreviewTextInput( object sender, TextCompositionEventArgs e )
        {
            var cell = sender as DataGridCell;
            CellEventHelper.BeginCellEdit( cell, e );
        }
    }
}
