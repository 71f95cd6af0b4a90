#region "Information"
//
// FILE: GoogleSync.xaml.cs.
//
// PURPOSE: For synchronizing the Google Task.
//
#endregion

#region "Namespace(s)"
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using CalendarSync;
using CalendarService;
using CalendarService.DTO;
using System.ServiceModel;
using System.ComponentModel;
using log4net;
#endregion

#region "Application"
namespace App
{
    #region "Class"
    /// <summary>
    /// GoogleSyncWindow class helps in syncing the BCA data with the google account selected by the user.
    /// </summary>
    public partial class GoogleSyncWindow : DialogWindowBase
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(GoogleSyncWindow));

        public ObservableCollection<CalendarService.AppointmentCategory> Categories = new ObservableCollection<CalendarService.AppointmentCategory>();
        public ObservableCollection<CalendarService.AppointmentType> AppointmentTypes = new ObservableCollection<CalendarService.AppointmentType>();

        public GoogleSyncWindow(Window owner)
        {
            logger.Info("GoogleSyncWindow Constructor");

            Owner = owner;
            InitializeComponent();

            logger.Info("GoogleSyncWindow Constructor Completed");
        }

        #region "User Defined Functions"

        /// <summary>
        /// Event will be triggered when the close indicator is clicked.
        /// It will close the dialog.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectLabel_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {          
            Close();
        }

        /// <summary>
        /// It will start the Synchronization
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CloseChkBtn_Click(object sender, RoutedEventArgs e)
        {
            logger.Info("CloseChkBtn_Click Event");

            // Order matters: worker_DoWork reads these flags by position, with index 0 for tasks,
            // 1 for appointments and 2 for transactions. IsChecked is a nullable bool, so .Value
            // requires each check box to be checked or unchecked when the button is clicked.
            List<bool> obj = new List<bool>();          
            obj.Add(TasksCheckBox.IsChecked.Value);
            obj.Add(AppointmentsCheckBox.IsChecked.Value);
            obj.Add(TransactionsCheckBox.IsChecked.Value);           
            // The dialog closes before the work starts, so the choices have to be read first. The
            // worker runs on after the window is gone, and its completion handler reports the
            // result in a message box.
            Close();
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(worker_DoWork);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
            // Because RunWorkerAsync is called from the UI thread, worker_RunWorkerCompleted runs
            // back on that thread, where MessageBox can be shown. The flag list reaches
            // worker_DoWork as e.Argument.
            worker.RunWorkerAsync(obj);

            logger.Info("CloseChkBtn_Click Event Completed");
        }

        /// <summary>
        /// Backgroundworker will call this event. It will call the methods for getting the data
        /// from bca database and synchronizing that with the google task and appointment.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            logger.Info("worker_DoWork Event");

            // One authenticated GoogleAuth instance is shared by all three synchronize methods.
            // Each of them uses it to create or update items on the Google side.
            GoogleAuth objGoogle = new GoogleAuth();
            List<bool> args = e.Argument as List<bool>;                       
            // When authentication fails, nothing is synchronized and an error is raised, so the
            // completion handler shows the error message, not the success one.
            if (objGoogle.GoogleAuthenticate())
            {
                // The sections run in the fixed order tasks, appointments, transactions. An
                // exception in one section leaves DoWork at once, so the later sections are
                // skipped. BackgroundWorker stores that exception in e.Error for the completion
                // handler.
                if (args[0])
                {
                    SynchronizeTask(objGoogle);
                }
                if (args[1])
                {
                    SynchronizeAppointment(objGoogle);
                }
                if (args[2])
                {
                    SynchronizeTransaction(objGoogle);
                }               
            }
            else
            {
                throw new Exception(string.Empty);
            }

            logger.Info("worker_DoWork Event Completed");
        }      

        /// <summary>
        /// Will be called at the end of execution of GoogleSync.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            logger.Info("worker_RunWorkerCompleted Event");

            // The exception message is used as a resource name in the LocalizedStrings resource
            // manager, and the string it finds is appended to a fixed error prefix.
            // ResourceManager.GetString returns null for an unknown name, and concatenating null
            // adds nothing, so then only the prefix is shown.
            if (e.Error != null)
            {
                MessageBox.Show(LocalizedStrings.GetText2130848267() + LocalizedStrings.GetResourceManager().GetString(e.Error.Message), LocalizedStrings.GetText2130848439(), MessageBoxButton.OK, MessageBoxImage.Error);
            }
            // Exactly one of the two boxes is shown. The error box appears when DoWork threw, and
            // the success box appears otherwise.
            if (e.Error == null)
            {
                MessageBox.Show(LocalizedStrings.GetText2130848406(), LocalizedStrings.GetText2130848439(), MessageBoxButton.OK, MessageBoxImage.None);
            }

            logger.Info("worker_RunWorkerCompleted Event Completed");
        }

        /// <summary>
        /// Synchronize the BCA tasks with google tasks.
        /// </summary>
        /// <param name="googleAuth"></param>
        private void SynchronizeTask(GoogleAuth googleAuth)
        {
            logger.Info("SynchronizeTask Event");

            // The current user's email is read from the user directory on each call, because every
            // synchronize method repeats this check independently.
            string userEmail = UserDirectory.GetUserDetailById(CurrentSession.GetCurrentUser().Id).EmailId;
            if (string.IsNullOrWhiteSpace(userEmail))
            {
                throw new Exception(GoogleSyncResx.NoEmailId);
            }
            int atPos = userEmail.IndexOf("@");
            string emailDomain = userEmail.Substring(atPos + 1);
            if (string.Compare(emailDomain, "gmail.com", true) != 0)
            {
                throw new Exception(GoogleSyncResx.NoEmailId);
            }
            try
            {
                // All tasks are loaded, and the loop below keeps only those assigned to the
                // current user. A failure in any service or Google call propagates out of this
                // method and ends the whole sync.
                TaskDTO[] bcaTaskColl = TaskService.GetAll();
                if (bcaTaskColl.Count() > 0)
                {
                    for (int i = 0; i < bcaTaskColl.Count(); i++)
                    {
                        //assign the BCA task to task object
                        TaskDTO bcaTask = bcaTaskColl[i];
                        if (bcaTask.AssignedTo.Id == CurrentSession.GetCurrentUser().Id)
                        {
                            TaskColl taskObj = new TaskColl();
                            taskObj.Title = bcaTask.Title;
                            // For a completed task, the Google status comes from a resource value
                            // and the completion time is stamped with the sync time in UTC. For an
                            // open task, both stay at whatever TaskColl starts with.
                            if (bcaTask.Completed)
                            {
                                taskObj.Status = GoogleSyncResx.TaskStatus;
                                taskObj.CompletedDate = DateTime.UtcNow;
                            }
                            // The due date is converted to UTC before it is sent. ToUniversalTime
                            // treats an unspecified DateTime kind as local time.
                            taskObj.DueDate = bcaTask.DueDateTime.ToUniversalTime();

                            // If a Google ID is already stored, the existing Google task is
                            // updated. The returned ID is assigned only to the in-memory DTO and
                            // is not saved again.
                            if (!string.IsNullOrWhiteSpace(bcaTask.GoogleTaskId))
                            {
                                taskObj.GoogleTaskID = bcaTask.GoogleTaskId;
                                bcaTask.GoogleTaskId = googleAuth.UpdateGoogleTask(taskObj);
                            }
                            else
                            {
                                // A new Google task is created, and its ID is saved through
                                // TaskService. A later sync that reads this ID back then takes the
                                // update branch instead of creating a duplicate.
                                bcaTask.GoogleTaskId = googleAuth.CreateGoogleTask(taskObj);
                                TaskService.UpdateGoogleTaskId(bcaTask.Id, bcaTask.GoogleTaskId);
                            }                                    
                        }
                    }
                }
            }
            
            catch (Exception ex)
            {
                throw ex;
            }

            logger.Info("SynchronizeTask Event Completed");
        }
       
        /// <summary>
        /// Synchronize the BCA appointments to google appointment. 
        /// </summary>
        /// <param name="googleAuth"></param>
        private void SynchronizeAppointment(GoogleAuth googleAuth)
        {
            logger.Info("SynchronizeAppointment Event");

            string userEmail = UserDirectory.GetUserDetailById(CurrentSession.GetCurrentUser().Id).EmailId;
            if (string.IsNullOrWhiteSpace(userEmail))
            {
                throw new Exception(GoogleSyncResx.NoEmailId);
            }
            int atPos = userEmail.IndexOf("@");
            string emailDomain = userEmail.Substring(atPos + 1);
            if (string.Compare(emailDomain, "gmail.com", true) != 0)
            {
                throw new Exception(GoogleSyncResx.NoEmailId);
            }
            // Unlike the task and transaction paths, this one tolerates a null result from the
            // service.
            AppointmentDTO[] bcaApntColl = AppointmentService.GetAllAppointments();
            if (bcaApntColl != null && bcaApntColl.Count() > 0)
            {
                for (int j = 0; j < bcaApntColl.Count(); j++)
                {
                    AppointmentDTO bcaAppnt = bcaApntColl[j];
                    // A fresh AppointmentColl is built for each appointment. Appointments not
                    // created by the current user are skipped, so the object is simply discarded
                    // for them.
                    AppointmentColl appnnt = new AppointmentColl();
                    if (bcaAppnt.CreatedBy.Id == CurrentSession.GetCurrentUser().Id)
                    {
                        appnnt.Title = bcaAppnt.Title;
                        appnnt.Description = bcaAppnt.Description;
                        appnnt.Location = bcaAppnt.Location;
                        appnnt.StartDate = bcaAppnt.DueDateTime.ToUniversalTime();
                        // The end is the start plus Duration. For example, a due time of 09:00 UTC
                        // with a duration of 1:30 gives an end of 10:30 UTC.
                        appnnt.EndDate = bcaAppnt.DueDateTime.ToUniversalTime().Add(bcaAppnt.Duration);
                        // Every assignee except the current user who has a non-blank email is
                        // added as an attendee, trimmed. The appointment's contact email is added
                        // after them.
                        for (int i = 0; i < bcaAppnt.AssignedTo.Count(); i++)
                        {
                            if (bcaAppnt.AssignedTo[i].AssignedTo.Id != CurrentSession.GetCurrentUser().Id &&
                                !string.IsNullOrWhiteSpace(bcaAppnt.AssignedTo[i].AssignedTo.EmailId))
                            {
                                appnnt.AttendeeList.Add(bcaAppnt.AssignedTo[i].AssignedTo.EmailId.Trim());
                            }
                        }
                        if (!string.IsNullOrWhiteSpace(bcaAppnt.ContactEmail))
                        {
                            appnnt.AttendeeList.Add(bcaAppnt.ContactEmail.Trim());
                        }
                        // The update-or-create pattern matches SynchronizeTask. Only a newly
                        // created Google appointment ID is written back through
                        // AppointmentService.
                        if (!string.IsNullOrWhiteSpace(bcaAppnt.GoogleAppointmentId))
                        {
                            appnnt.GoogleAppointmentID = bcaAppnt.GoogleAppointmentId;
                            bcaAppnt.GoogleAppointmentId = googleAuth.UpdateGoogleAppointment(appnnt);
                        }
                        else
                        {
                            bcaAppnt.GoogleAppointmentId = googleAuth.CreateGoogleAppointment(appnnt);
                            AppointmentService.UpdateGoogleAppointmentId(bcaAppnt.Id, bcaAppnt.GoogleAppointmentId);
                        }
                    }
                }
            }
            logger.Info("SynchronizeAppointment Event Completed");
        }

        /// <summary>
        /// Synchronize the BCA transaction details with the google tasks.
        /// </summary>
        /// <param name="googleAuth"></param>
        private void SynchronizeTransaction(GoogleAuth googleAuth)
        {
            logger.Info("SynchronizeTransaction Event");

            string userEmail = UserDirectory.GetUserDetailById(CurrentSession.GetCurrentUser().Id).EmailId;
            if (string.IsNullOrWhiteSpace(userEmail))
            {
                throw new Exception(GoogleSyncResx.NoEmailId);
            }
            int atPos = userEmail.IndexOf("@");
            string emailDomain = userEmail.Substring(atPos + 1);
            if (string.Compare(emailDomain, "gmail.com", true) != 0)
            {
                throw new Exception(GoogleSyncResx.NoEmailId);
            }
            try
            {
                StringBuilder sbTasktxn = new StringBuilder();
                // Only transactions that DataService reports as pending for Google sync are
                // loaded. Unlike tasks and appointments, they are not filtered by user here.
                TransactionDTO[] bcaTransactionColl = DataService.GetPendingTransactionForGoogleSync();
                if (bcaTransactionColl.Count() > 0)
                {
                    for (int i = 0; i < bcaTransactionColl.Count(); i++)
                    {
                        // One StringBuilder is reused for the whole loop, so it is cleared at the
                        // start of each transaction. Otherwise each summary would carry the
                        // previous ones.
                        sbTasktxn.Clear();
                        TransactionDTO bcaTransaction = bcaTransactionColl[i];
                        TaskColl taskObj = new TaskColl();
                        taskObj.Title = "Transaction os " + bcaTransaction.Contact;

                        // The TransactionSummary resource acts as a format string. The transaction
                        // date fills slot 0, the due amount slot 1 and the due date slot 2. Both
                        // dates are written as two-digit month and day with a four-digit year, and
                        // the slash is replaced by the current culture's date separator.
                        sbTasktxn.AppendFormat(GoogleSyncResx.TransactionSummary, bcaTransaction.TransactionDate.ToString("MM/dd/yyyy"), bcaTransaction.DueAmount, bcaTransaction.DueDateTime.ToString("MM/dd/yyyy"));
                        taskObj.Desription = sbTasktxn.ToString();
                        if (bcaTransaction.Completed)
                        {
                            taskObj.Status = GoogleSyncResx.TaskStatus;
                            taskObj.CompletedDate = DateTime.UtcNow;
                        }
                        taskObj.DueDate = bcaTransaction.DueDateTime.ToUniversalTime();
                        // Transactions are sent as Google tasks, not appointments. They follow the
                        // same update-or-create pattern, and only a new ID is saved through
                        // DataService.UpdateGoogleTaskId.
                        if (!string.IsNullOrWhiteSpace(bcaTransaction.GoogleTxnId))
                        {
                            taskObj.GoogleTaskID = bcaTransaction.GoogleTxnId;
                            bcaTransaction.GoogleTxnId = googleAuth.UpdateGoogleTask(taskObj);
                        }
                        else
                        {
                            bcaTransaction.GoogleTxnId = googleAuth.CreateGoogleTask(taskObj);
                            DataService.UpdateGoogleTaskId(bcaTransaction.Id, bcaTransaction.GoogleTxnId);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            logger.Info("SynchronizeTransaction Event Completed");
        }

        /// <summary>
        /// Closes the dialog when the cancel button is clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Asks for confirmation before a grid row is deleted.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataGrid_PreviewExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            logger.Info("DataGrid_PreviewExecuted Event");

            // The confirmation box appears only for DataGrid.DeleteCommand, because the && stops
            // evaluation for other commands. Any answer other than Yes marks the command handled,
            // which stops the row from being deleted.
            if (e.Command == DataGrid.DeleteCommand && MessageBox.Show(LocalizedStrings.GetText2130850451(), LocalizedStrings.GetText2130852351(), MessageBoxButton.YesNo) != MessageBoxResult.Yes)
            {
                e.Handled = true;
            }

            logger.Info("DataGrid_PreviewExecuted Event Completed");
        }

        /// <summary>
        /// Focuses and selects an editable grid cell on a single click.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataGridCell_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            logger.Info("DataGridCell_PreviewMouseLeftButtonDown Event");

            // Focusing the cell and selecting it here lets one click start working with an
            // editable cell. The event is not marked handled, so the click still reaches the cell
            // afterwards.
            DataGridCell cell = sender as DataGridCell;
            if (cell != null && !cell.IsEditing && !cell.IsReadOnly)
            {
                if (!cell.IsFocused)
                {
                    cell.Focus();
                }
                DataGrid dataGrid = CellEventHelper.FindAncestor<DataGrid>(cell);
                if (dataGrid != null)
                {
                    // The grid's selection unit decides what is selected. In cell or cell-or-row
                    // mode the cell itself is selected. In FullRow mode the containing row is
                    // found and selected instead.
                    if (dataGrid.SelectionUnit != DataGridSelectionUnit.FullRow)
                    {
                        if (!cell.IsSelected)
                        {
                            cell.IsSelected = true;
                        }
                    }
                    else
                    {
                        DataGridRow row = CellEventHelper.FindAncestor<DataGridRow>(cell);
                        if (row != null && !row.IsSelected)
                        {
                            row.IsSelected = true;
                        }
                    }
                }
            }

            logger.Info("DataGridCell_PreviewMouseLeftButtonDown Event Completed");
        }

        /// <summary>
        /// Spreads the grid width over its columns and keeps the last column narrow.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            logger.Info("DataGrid_SizeChanged Event");

            DataGrid dataGrid = sender as DataGrid;
            if (e.WidthChanged && dataGrid != null)
            {
                double columnWidth = e.NewSize.Width;
                if (dataGrid.Columns.Count > 1)
                {
                    // The width is split across all but the last column, after reserving 30 units.
                    // For example, a new width of 530 with 4 columns gives (530 - 30) / 3, about
                    // 166.7 for each.
                    columnWidth = (e.NewSize.Width - 30) / (dataGrid.Columns.Count - 1);
                }
                for (int i = 0; i < dataGrid.Columns.Count; i++)
                {
                    dataGrid.Columns[i].Width = columnWidth;
                }
                // The last column is then fixed at 20, which overwrites the shared width from the
                // loop. In the example, the columns total about 520 of the 530 available. With a
                // single column, the loop gives it the full width and this line shrinks it to 20.
                dataGrid.Columns[dataGrid.Columns.Count - 1].Width = 20;
                // Marking the event handled stops this SizeChanged event from bubbling further up
                // the element tree.
                e.Handled = true;
            }

            logger.Info("DataGrid_SizeChanged Event Completed");
        }
        #endregion
    }
    #endregion
}
#endregion
