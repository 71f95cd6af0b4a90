using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Shapes = System.Windows.Shapes;
using System.Reflection;
using System.Collections.ObjectModel;
using System.Windows.Threading;
using CalendarService.DTO;

namespace App
{
    /// <summary>
    /// Interaction logic for UsersControl.xaml
    /// </summary>
    public partial class UserListPanel : Grid
    {
        /// <summary>
        /// Read on every access from the shared UserCache instance, so the list view shows whatever
        /// that cache currently holds; nothing is copied into this control.
        /// </summary>
        public ObservableCollection<UserDTO> UserListCache
        {
            get { return UserCache.GetInstance().GetUsers(); }
        }

        //for setting the proportion for column width
        private double[] colWidth = {
            0.25,       //name
            0.35,       //email
            0.20,       //phone number
            0.20        //user type
        };

        /// <summary>
        /// One logger per class, named after the declaring type, so log output can be filtered by
        /// control.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public UserListPanel()
        {
            InitializeComponent();
        }

        #region Events Handling

        /// <summary>
        /// When the control size is changed, we change the width of the grid view column
        /// so that they'll seem evenly distributed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void UsersControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            log.Info("Entering UsersControl_SizeChanged");
            // The view is declared as a GridView in the XAML; if it were replaced by another view
            // type, gView would be null and this handler would throw.
            var gView = this.userListView.View as GridView;

            if (e.WidthChanged && gView.Columns.Count > 0)
            {
                // Only as many columns as both the ratio table and the view have are resized; any
                // extra column keeps its width.
                for (var i = 0; i < Math.Min(colWidth.Length, gView.Columns.Count); i++)
                {

                    // Ratios add up to 1.0, so for an ActualWidth of 800 the columns become 200,
                    // 280, 160 and 160.
                    gView.Columns[i].Width = this.userListView.ActualWidth * colWidth[i];
                }
            }
            log.Info("Exiting UsersControl_SizeChanged");
        }

        /// <summary>
        /// Handle the 'New User' button.  It opens the detail window for a new user
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void newUserButton_Click(Object sender, RoutedEventArgs e)
        {
            log.Info("Entering newUserButton_Click");

            ShowDetailWindow(null);

            log.Info("Exiting newUserButton_Click");
        }

        /// <summary>
        /// Show either a blank UserDetailDTO for a new user
        /// or the selected user (so we can edit it).
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lstView_MouseDoubleClick(Object sender, MouseButtonEventArgs e)
        {
            log.Info("Entering lstView_MouseDoubleClick");

            // the original source could also be by other means (close to the control)
            UserDTO temp = (e.OriginalSource as FrameworkElement).DataContext as UserDTO;

            if (temp != null)
            {
                // The row carries only a UserDTO, so the full detail is fetched by Id before the
                // editor opens.
                ShowDetailWindow((UserDirectory.GetUserDetailById(temp.Id)));
            }
            else
            {
                // A double-click that does not land on a row walks up to the nearest Control, so
                // an empty area of the list can be told apart from other parts.
                DependencyObject parent = e.OriginalSource as DependencyObject;

                while (parent != null && parent is Control == false)
                {
                    parent = VisualTreeHelper.GetParent(parent);
                }
                // Only the list or its scroll viewer counts as empty space, and a double-click
                // there opens a blank new user. If the walk finds no Control, parent is null here.
                if (parent.GetType() == typeof(ListView) || parent.GetType() == typeof(ScrollViewer))
                {
                    ShowDetailWindow(null);
                }
            }
            log.Info("Exiting lstView_MouseDoubleClick");
        }
       /// <summary>
        /// Show the User Detail Window
       /// when a UserDetailDTO is passed, that user detail is pre-loaded
       /// </summary>
       /// <param name="selected"></param>
        private void ShowDetailWindow(UserDetailDTO selected)
        {
            log.Info("Entering ShowDetailWindow");

            // A null selection opens the editor for a new user.
            UserEditWindow window = new UserEditWindow(CurrentApp.GetInstance(), selected);
            window.ShowInTaskbar = false;
            // Modal, so the list is not used again until the editor closes.
            window.ShowDialog();
            log.Info("Exiting ShowDetailWindow");
        }

        /// <summary>
        /// This sorts the user list based on the clicked column
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listUserColumn_Click(object sender, RoutedEventArgs e)
        {
            log.Info("Entering listUserColumn_Click");

            if (e.OriginalSource is GridViewColumnHeader)
            {
                // Header clicks bubble up from every column; sorting is handled by
                // ListViewSortBehavior.
                ListViewSortBehavior.ToggleSort(sender as ListView, e.OriginalSource as GridViewColumnHeader);
            }

            log.Info("Exiting listUserColumn_Click");

        }

        // to store the RightClick user
        UserRefDTO rightClickUser = null;

        /// <summary>
        /// This is necessary to determine the user corresponding to the right click (so we know what user to assign the task)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void lstUsers_MouseUp(object sender, MouseButtonEventArgs e)
        {
            log.Info("Entering lstUsers_MouseUp");
            // the original source could also be by other means (close to the control)
            UserDTO temp = (e.OriginalSource as FrameworkElement).DataContext as UserDTO;

            // This handler serves both PreviewMouseDown and PreviewMouseUp, so the right-click
            // user is known before the context menu opens.
            if (e.ChangedButton == MouseButton.Right && temp == null)
            {
                // stopping from selecting new item, if user mouse button ontop of an empty area
                e.Handled = true;
                // A right click on empty space clears the user, so the menu items then do nothing.
                rightClickUser = null;
            }
            else if (temp != null)
            {
                // setting the right click user
                rightClickUser = new UserRefDTO();
                rightClickUser.Id = temp.Id;
                // Stored as "Last, First", e.g. "Smith, Anna".
                rightClickUser.FullName = temp.LastName + ", " + temp.FirstName;
            }
            log.Info("Exiting lstUsers_MouseUp");
        }

        /// <summary>
        /// Add a new Task from right click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void mniUserAddTask_Click(object sender, RoutedEventArgs e)
        {
            log.Info("Entering mniUserAddTask_Click");
            // The menu can open without a recorded user; in that case nothing happens.
            if (rightClickUser != null)
            {
                TaskDetailDTO newTask = new TaskDetailDTO();

                newTask.AssignedTo = rightClickUser;

                // An Id of -1 marks the task as not yet saved.
                newTask.Id = -1;

                //create the window, with the given user set as assigned by
                TaskDetailWindow window = new TaskDetailWindow(CurrentApp.GetInstance(), newTask, null, null);
                window.ShowInTaskbar = false;
                window.ShowDialog();
            }

            log.Info("Exiting mniUserAddTask_Click");
        }

        /// <summary>
        /// Add a new Appointment from right click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void mniUserAddAppt_Click(object sender, RoutedEventArgs e)
        {
            log.Info("Entering mniUserAddAppt_Click");
            if (rightClickUser != null)
            {
                AppointmentDetailDTO newAppt = new AppointmentDetailDTO();

                AppointmentAssignmentDTO assignment = new AppointmentAssignmentDTO();
                assignment.AssignedTo = rightClickUser;
                // The person who was right-clicked is added as the single required attendee.
                assignment.IsRequired = true;
                assignment.IsOptional = false;

               
                newAppt.AssignedTo = new AppointmentAssignmentDTO[] { assignment };
                // An Id of -1 marks the appointment as not yet saved.
                newAppt.Id = -1;

                AppointmentDetailWindow window = new AppointmentDetailWindow(CurrentApp.GetInstance(), newAppt, null);
                window.ShowInTaskbar = false;
                window.ShowDialog();
            }
            log.Info("Exiting mniUserAddAppt_Click");
        }

        /// <summary>
        /// Update when we load, the list needs to be updated
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        private void UsersControl_Initialized(object sender, EventArgs eventArgs)
        {
            log.Info("Entering UsersControl_Initialized");
            // refresh the cache first
            UserCache.GetInstance().Refresh(false);                

            // Auto sort is applied once, after the cache refresh has filled the list.
            ListViewSortBehavior.ApplyAutoSort(userListView);

            log.Info("Exiting UsersControl_Initialized");
        }
        #endregion
    }
}
