#region "Information"
//
// FILE: ListOfTasks.xaml.cs.
//
// PURPOSE: For viewing the list of tasks entered in the system.
//
#endregion

#region "Namespace(s)"
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using CalendarService;
using CalendarService.DTO;
using System.Collections.ObjectModel;
using log4net;
#endregion

#region "Application"
namespace App
{
    #region "Class: TaskListView"
    /// <summary>
    /// TaskListView is control for displaying the tasks.
    /// </summary>
    public partial class TaskListView : Grid
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(TaskListView));
        /// <summary>
        /// Fractions of the width left after the fixed 32-pixel first column; index 0 is not used
        /// because that column has a fixed width.
        /// </summary>
        double[] widthArray = { 0, 0.1, 0.33, 0.16, 0.16, 0.15, 0.10 };

        public TaskListView()
        {
            InitializeComponent();
        }
        #region "User defined functions"
        /// <summary>
        /// Event for calculating and resizing the width of all the columns to accomodate changes in window size.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ListView_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            logger.Info("ListView_SizeChanged Event");

            GridView gridView = TaskListControl.View as GridView;
            if (e.WidthChanged && gridView.Columns.Count > 0)
            {
                gridView.Columns[0].Width = 32;
                // The loop stops at whichever is shorter, the fraction table or the column list,
                // so extra columns never index past the table.
                for (int i = 1; i < Math.Min(widthArray.Length, gridView.Columns.Count); i++)
                {
                    // With a width of 832, the third column gets (832 - 32) * 0.33 = 264 pixels;
                    // columns past the end of widthArray keep their width.
                    gridView.Columns[i].Width = (ActualWidth - 32) * widthArray[i];
                }
            }

            logger.Info("ListView_SizeChanged Event Completed");
        }

        /// <summary>
        /// Event is called when the add task button is clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TaskDetailButton_Click(object sender, RoutedEventArgs e)
        {
            ShowTaskDialog(null);
        }

        /// <summary>
        /// Event is called when task is double clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TaskNameText_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            logger.Info("TaskNameText_MouseDoubleClick Event");

            // A double click on a task row opens that task, reloaded by id so the dialog gets the
            // full details.
            TaskDTO objTaskColl = ((FrameworkElement)e.OriginalSource).DataContext as TaskDTO;            

            if(objTaskColl != null)
            {
                ShowTaskDialog(TaskService.GetTasksById(objTaskColl.Id));
            }
            else
            {
                DependencyObject obj = (DependencyObject)e.OriginalSource;
                // The walk goes up to the nearest Control, so a double click on empty list space
                // opens an empty dialog for a new task.
                while (obj != null && !(obj is Control))
                {
                    obj = VisualTreeHelper.GetParent(obj);
                }
                if (obj.GetType() == typeof(ListView)|| obj.GetType() == typeof(ScrollViewer))
                {
                    ShowTaskDialog(null);
                }
            }

            logger.Info("TaskNameText_MouseDoubleClick Event Completed");
        }

        /// <summary>
        /// Wrapper method for showing the Task dialog for Add/Edit task operation.
        /// </summary>
        private void ShowTaskDialog(TaskDetailDTO objTaskDetail)
        {
            logger.Info("ShowTaskDialog");

            TaskDetailWindow Obj = new TaskDetailWindow(CurrentApp.GetMainWindow(), objTaskDetail, null, null);
            Obj.ShowInTaskbar = false;
            Obj.ShowDialog();
            logger.Info("ShowTaskDialog Completed");
        }

        /// <summary>
        ///  Event is called when any one of the column headers are clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FilterResults_ColumnHeaderClick(object sender, RoutedEventArgs e)
        {
            logger.Info("FilterResults_ColumnHeaderClick Event");

            GridViewColumnHeader column = e.OriginalSource as GridViewColumnHeader;
            if (column != null)
            {
                ListViewSortBehavior.ToggleSort(sender as ListView, e.OriginalSource as GridViewColumnHeader);
            }

            logger.Info("FilterResults_ColumnHeaderClick Event Completed");
        }

        /// <summary>
        /// Event is called on changing any one of the filter option.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FilterComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            logger.Info("FilterComboBox_SelectionChanged Event");

            //Suppressed all selection changed events
            e.Handled = true;

            TaskService.SaveFavoriteTaskCriteria(TaskSelectionControl.SelectedItem as FilterOption);
            // The chosen filter is saved first so that the forced refresh reloads the tasks under
            // the new criteria.
            TaskCache.GetInstance().Refresh(true);

            logger.Info("FilterComboBox_SelectionChanged Event Completed");
        }

        /// <summary>
        /// Event is called when the control is initialized
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ctlListOfTasks_Loaded(object sender, EventArgs e)
        {
            logger.Info("ctlListOfTasks_Loaded Event");

            //Need to load application data source
            TaskCache.GetInstance().Refresh(false);
            // The handler is attached only after the first refresh, so loading the data does not
            // save a filter.
            TaskSelectionControl.SelectionChanged += new SelectionChangedEventHandler(FilterComboBox_SelectionChanged);
            //Apply the default sort
            ListViewSortBehavior.ApplyAutoSort(TaskListControl);

            logger.Info("ctlListOfTasks_Loaded Event Completed");
        }
        #endregion

        public ObservableCollection<TaskDTO> TaskListCache
        {
            get
            {
                return TaskCache.GetInstance().GetTasks();
            }
        }

        public ObservableCollection<FilterOption> FilterOptions
        {
            get
            {
                return TaskService.GetTaskFilterCriterias();
            }
        }
    }
    #endregion
}
#endregion
