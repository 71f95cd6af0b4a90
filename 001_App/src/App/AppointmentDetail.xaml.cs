/*
 * Drives one appointment dialog that edits a single AppointmentDetailDTO, either an existing
 * appointment or a new one marked by Id -1. The constructor fills default times on new items, and
 * the Loaded handler calls single_user_details, which sets labels and enables controls by the
 * current user's role before GetInitialFormInfo fills the combos, the per-user assignment rows and
 * the response buttons. Save copies the combo selections, the checked assignment rows and the
 * picker times into the DTO, then calls AppointmentService.EditAppointment and refreshes
 * AppointmentStore. If the notify box is ticked, Save also starts an email on a BackgroundWorker.
 * Save-and-new swaps in a fresh DTO and reruns the same setup without closing the window.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Threading;
using CalendarService;
using log4net;
using CalendarService.DTO;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace App
{
    /// <summary>
    /// Interaction logic for AppointmentDetail.xaml
    /// </summary>
    public sealed partial class AppointmentDetailWindow : DialogWindowBase
    {
        #region Member Variables

        /// <summary>
        /// One logger for the declaring type, shared by every instance of the dialog.
        /// </summary>
        private static readonly ILog __Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The appointment being edited; it comes from the constructor argument and is replaced by
        /// cbiSaveNew_Executed. An Id of -1 marks an unsaved appointment, and most branches in this
        /// class test for it.
        /// </summary>
        private AppointmentDetailDTO __AppointmentDetail;
        /// <summary>
        /// One row per user, rebuilt by CreateOrRefeshAssignmentCollection. The same instance is
        /// cleared and refilled rather than replaced, so anything bound to AssignmentCollection
        /// sees the changes.
        /// </summary>
        private ObservableCollection<AppointmentAssignmentDTO> __AssignmentCollection = new ObservableCollection<AppointmentAssignmentDTO>();
        /// <summary>
        /// Reset to false by the constructor and set to true only after EditAppointment succeeds,
        /// so a caller can check IsSaved after the dialog closes.
        /// </summary>
        private bool __IsSaved;

        #endregion

        #region Public Constructor / Properties

        /// <summary>
        /// InitAppointment runs before the DTO is stored and before InitializeComponent, so default
        /// times are already on the item when the XAML loads. A null item gets no defaults.
        /// </summary>
        public AppointmentDetailWindow(Window owner, AppointmentDetailDTO item = null, DateTime? dtTime = null)
        {
            __Log.Info("AppointmentDetail.AppointmentDetail() Enter");

            this.InitAppointment(item, dtTime);

            __AppointmentDetail = item;
            this.SetSaved(false);
            Owner = owner;

            InitializeComponent();

            __Log.Info("AppointmentDetail.AppointmentDetail() Exit");
        }

        /// <summary>
        /// After save-and-new this returns the new, unsaved DTO, not the one that was just saved.
        /// </summary>
        public AppointmentDetailDTO Appointment
        {
            get
            {
                return __AppointmentDetail;
            }
        }

        public ObservableCollection<AppointmentAssignmentDTO> AssignmentCollection
        {
            get { return __AssignmentCollection; }
        }

        /// <summary>
        /// Stays true once any save has succeeded, including the first save of a save-and-new
        /// sequence.
        /// </summary>
        internal bool IsSaved()
        {
            return __IsSaved;
        }

        internal void SetSaved(bool value)
        {
            __IsSaved = value;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Only new items (Id -1) get times; an existing appointment keeps what it has. A supplied
        /// dtTime is used as the start, and otherwise the start rounds up to the next full hour.
        /// </summary>
        private void InitAppointment(AppointmentDetailDTO item, DateTime? dtTime = null)
        {
            __Log.Info("AppointmentDetail.InitAppointment() Enter");

            if (item != null)
            {
                if (item.Id == -1)
                {
                    if (!dtTime.HasValue)
                    {
                        // Example at 10:17:42: minute is 43, adding it gives 11:00:42, and
                        // subtracting 42 seconds gives 11:00:00, with an end of 11:30:00. At
                        // 10:00:15 minute is 60, so the start is 11:00:00, not the current hour.
                        // Milliseconds are not cleared.
                        int minute = 60 - DateTime.Now.Minute;
                        item.DueDateTime = DateTime.Now.AddMinutes(minute).AddSeconds(DateTime.Now.Second * -1);
                        item.EndDateTime = DateTime.Now.AddMinutes(minute).AddSeconds(DateTime.Now.Second * -1).AddMinutes(30);
                    }
                    else
                    {
                        // A time passed in by the caller is used unchanged, and the end is 30
                        // minutes after it.
                        item.DueDateTime = dtTime.Value;
                        item.EndDateTime = dtTime.Value.AddMinutes(30);
                    }
                }
            }

            __Log.Info("AppointmentDetail.InitAppointment() Exit");
        }

        /// <summary>
        /// Closes without saving; IsSaved keeps whatever value it already had.
        /// </summary>
        private void cbiCancelMouseLeft_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Closes only when Save succeeds. On failure the event is marked handled and the window
        /// stays open for corrections.
        /// </summary>
        private void cbiSave_Executed(object sender, RoutedEventArgs e)
        {
            __Log.Info("AppointmentDetail.cbiSave_Executed() Enter");

            if (this.Save())
            {
                this.Close();
            }
            else
            {
                e.Handled = true;
            }

            __Log.Info("AppointmentDetail.cbiSave_Executed() Exit");
        }

        /// <summary>
        /// The checks run in order: a non-blank title, then at least one assigned user, then the
        /// service call. The combo values are written into the DTO before the assignment check, so
        /// a false result can still leave the DTO changed.
        /// </summary>
        private bool Save()
        {
            __Log.Info("AppointmentDetail.Save() Enter");

            // Check for errors.
            if (string.IsNullOrWhiteSpace(this.__AppointmentDetail.Title))
            {
                MessageBox.Show(LocalizedStrings.GetText2130893846(), LocalizedStrings.GetText2130850827(), MessageBoxButton.OK, MessageBoxImage.Error);
                this.titleTextBox.Focus();
                return false;
            }



            //Update the appointment values from the user inputs.
            this.__AppointmentDetail.Priority = this.priorityCombo.SelectedItem as AppointmentPriority;
            // The as-casts yield null when no item is selected, which clears the matching DTO
            // field.
            this.__AppointmentDetail.AppointmentType = this.appointmentTypeCombo.SelectedItem as AppointmentType;
            this.__AppointmentDetail.Category = this.categoryCombo.SelectedItem as AppointmentCategory;
            this.__AppointmentDetail.Status = this.statusCombo.SelectedItem as AppointmentStatus;
            // With no contact selected, the DTO keeps the contact it already had instead of being
            // cleared.
            if (this.contactCombo.SelectedItem != null)
            {
                this.__AppointmentDetail.Contact = this.contactCombo.SelectedItem as ContactRefDTO;
            }

            IList<AppointmentAssignmentDTO> assignedTo = new List<AppointmentAssignmentDTO>();
            // A row with neither Optional nor Required ticked is left out, so unticking both boxes
            // removes that user from the appointment.
            foreach (AppointmentAssignmentDTO currentItem in this.assignmentListView.ItemsSource)
            {
                if (currentItem.IsOptional || currentItem.IsRequired)
                {
                    assignedTo.Add(currentItem);
                }
            }

            // An appointment with no assigned users is rejected with a message, and nothing is
            // sent to the service.
            if (assignedTo.Count == 0)
            {
                MessageBox.Show(LocalizedStrings.GetText2130848201(), LocalizedStrings.GetText2130850827(), MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }

            // Captured before the picker values overwrite them; EditAppointment receives these as
            // the times from before this edit.
            DateTime currentDueDate = this.__AppointmentDetail.DueDateTime;
            DateTime currentEndDate = this.__AppointmentDetail.EndDateTime;

            this.__AppointmentDetail.AssignedTo = assignedTo.ToArray();

            // The pickers are bound OneWay, so user changes to start and end only reach the DTO
            // here. A cleared picker keeps the time it had before this edit.
            this.__AppointmentDetail.DueDateTime = this.startPicker.Value ?? currentDueDate;

            this.__AppointmentDetail.EndDateTime = this.endPicker.Value ?? currentEndDate;

            // Save it.
            try
            {
                // Any exception shows an error and returns false. The DTO already holds the new
                // values, so a retry sends them again.
                AppointmentService.EditAppointment(__AppointmentDetail, currentDueDate, currentEndDate);
            }
            catch
            {
                MessageBox.Show(LocalizedStrings.GetText2130850872(), LocalizedStrings.GetText2130851322(), MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }

            // Set only when EditAppointment succeeded above.
            this.SetSaved(true);
            // Runs only after a successful save, so the shared store reloads with the edited
            // appointment.
            AppointmentStore.GetInstance().Refresh(true);

            // Send Email
            if (this.notifyCheckBox.IsChecked == true)
            {
                // Send an email to the assigned to contacts that an appointment has been changed
                BackgroundWorker worker = new BackgroundWorker();
                // The DTO goes in as the worker argument. If save-and-new then replaces the field,
                // the worker still mails the appointment that was saved. Errors are reported by
                // worker_RunWorkerCompleted.
                worker.DoWork += new DoWorkEventHandler(worker_SendEmail);
                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
                worker.RunWorkerAsync(__AppointmentDetail);
            }

            __Log.Info("AppointmentDetail.Save() Exit");

            return true;
        }

        /// <summary>
        /// On success the window stays open with a blank appointment whose start is the next full
        /// hour. On failure the event is marked handled and the edited values stay in the form.
        /// </summary>
        private void cbiSaveNew_Executed(object sender, RoutedEventArgs e)
        {
            __Log.Info("AppointmentDetail.cbiSaveNew_Executed() Enter");

            if (this.Save())
            {
                // A new object replaces the field, so the saved DTO is no longer referenced by the
                // dialog, though a running email worker still holds it.
                __AppointmentDetail = new AppointmentDetailDTO();
                __AppointmentDetail.Id = -1;
                this.InitAppointment(__AppointmentDetail, null);
                // Reruns the role, label and combo setup for the new item, which takes the Id -1
                // branch and the default combo selections.
                this.single_user_details();
                // Set last, so bindings switch to the new DTO only after the combos and assignment
                // rows are rebuilt.
                this.DataContext = __AppointmentDetail;
            }
            else
            {
                e.Handled = true;
            }

            __Log.Info("AppointmentDetail.cbiSaveNew_Executed() Exit");
        }

        /// <summary>
        /// Runs on a BackgroundWorker thread. It reads the DTO passed as the worker argument, and it reads
        /// Contact.Email without a null check on Contact. Exceptions end up in RunWorkerCompleted's
        /// e.Error.
        /// </summary>
        void worker_SendEmail(object sender, DoWorkEventArgs e)
        {
            __Log.Info("AppointmentDetail.worker_Sendemail() Enter");

            // This local shadows the field on purpose and reads the worker argument, so the email
            // describes the appointment that was saved.
            AppointmentDetailDTO __AppointmentDetail = e.Argument as AppointmentDetailDTO;

            // ************************
            // Send email to recipients
            // ************************
            List<string> recipients = new List<string>();
            // Recipients are the assigned users with a non-blank email, followed by the contact's
            // email if it is not blank.
            if (__AppointmentDetail != null)
            {
                if (__AppointmentDetail.AssignedTo != null)
                {
                    foreach (AppointmentAssignmentDTO userRef in __AppointmentDetail.AssignedTo)
                    {
                        if (!string.IsNullOrWhiteSpace(userRef.AssignedTo.EmailId))
                        {
                            recipients.Add(userRef.AssignedTo.EmailId);
                        }
                    }
                }

                if (!string.IsNullOrWhiteSpace(__AppointmentDetail.Contact.Email))
                {
                    recipients.Add(__AppointmentDetail.Contact.Email);
                }
            }

            // The subject and each body line put a localized prefix before the title, location,
            // start, end and description. The dates use DateTime.ToString in the current culture.
            string subject = LocalizedStrings.Text2130839442 + " " + __AppointmentDetail.Title;
            string body = LocalizedStrings.Text2130894055 + __AppointmentDetail.Title;
            body += Environment.NewLine + LocalizedStrings.Text2130849669 + __AppointmentDetail.Location;
            body += Environment.NewLine + LocalizedStrings.Text2130894430 + __AppointmentDetail.DueDateTime.ToString();
            body += Environment.NewLine + LocalizedStrings.Text2130851662 + __AppointmentDetail.EndDateTime.ToString();
            body = body + Environment.NewLine + Environment.NewLine + LocalizedStrings.Text2130850766 + __AppointmentDetail.Description;

            // The addresses are joined with commas, so two recipients become one string with a
            // single comma between them. An empty list gives an empty string.
            SmtpMailer.SendEmail(string.Join(",", recipients), subject, body);
            // ********************
            // End - Email
            // ********************

            __Log.Info("AppointmentDetail.worker_Sendemail() Exit");
        }

        /// <summary>
        /// Runs after the worker finishes. A failure shows an informational message, and a success
        /// shows nothing.
        /// </summary>
        void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                MessageBox.Show(LocalizedStrings.GetText2130893048(), LocalizedStrings.Text2130893027, MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        /// <summary>
        /// New items get empty labels and a hidden response panel. For saved items, the creator
        /// gets the editing controls, while an assignee who did not create the appointment gets
        /// only the response panel. Anyone else has the response panel hidden, and the other
        /// controls are not changed here.
        /// </summary>
        private void single_user_details()
        {
            __Log.Info("AppointmentDetail.single_user_details() Enter");

            if (__AppointmentDetail.Id == -1)
            {
                this.createdByLabel.Content = string.Empty;
                this.modifiedLabel.Content = string.Empty;
                this.infoTextBox.Text = LocalizedStrings.Text2130839442 + " " + LocalizedStrings.GetText2130846325();

                this.DisableControls();
            }
            else
            {
                // createdByLabel receives the LastModifiedBy user's full name, and modifiedLabel
                // receives LastModifiedOn in the short general ("g") format.
                this.createdByLabel.Content = LocalizedStrings.GetText2130849409() + __AppointmentDetail.LastModifiedBy.FullName;
                this.modifiedLabel.Content = LocalizedStrings.GetText2130849430() + __AppointmentDetail.LastModifiedOn.ToString("g");

                if (__AppointmentDetail.CreatedBy.Id == CurrentSession.GetCurrentUser().Id)
                {
                    this.infoTextBox.Text = LocalizedStrings.Text2130839442 + " " + LocalizedStrings.Text2130851387;
                }
                else
                {
                    this.infoTextBox.Text = LocalizedStrings.Text2130839442 + " " + LocalizedStrings.GetText2130891000();
                }

                // The following privilege is applicable only if the logged in user is the owner of the appointment being viewed.
                if (__AppointmentDetail.CreatedBy.Id == CurrentSession.GetCurrentUser().Id)
                {
                    this.assignmentListView.IsEnabled = true;
                    this.saveButton.IsEnabled = true;
                    this.deleteButton.IsEnabled = true;
                    this.detailsGrid.IsEnabled = true;
                    this.saveAndNewButton.IsEnabled = true;
                    this.DisableControls();
                }
                else if (AppointmentHasUserAssigned(CurrentSession.GetCurrentUser().Id))
                {
                    // This gets enabled if the user assigned to the appointment wants to accept / reject it.
                    this.acceptancePanel.IsEnabled = true;

                    this.assignmentListView.IsEnabled = false;
                    this.saveButton.IsEnabled = false;
                    this.deleteButton.IsEnabled = false;
                    this.detailsGrid.IsEnabled = false;
                    this.saveAndNewButton.IsEnabled = false;
                }
                else
                {
                    // Neither creator nor assignee: the response panel is hidden, and the enabled
                    // state of the other controls is left as it was.
                    this.DisableControls();
                }

                // Overrides any earlier enabling, so an inactive appointment cannot be deleted
                // even by its creator.
                if (!__AppointmentDetail.IsActive)
                {
                    this.deleteButton.IsEnabled = false;
                }
            }

            // Runs for every branch, so the combos and assignment rows are reloaded whenever this
            // setup runs, including after save-and-new.
            this.GetInitialFormInfo();

            __Log.Info("AppointmentDetail.single_user_details() Exit");
        }

        /// <summary>
        /// Scans AssignedTo and returns true at the first row whose user Id matches.
        /// </summary>
        private bool AppointmentHasUserAssigned(long userId)
        {
            __Log.Info("AppointmentDetail.AppointmentHasUserAssigned() Enter");

            foreach (AppointmentAssignmentDTO appAssignment in __AppointmentDetail.AssignedTo)
            {
                if (appAssignment.AssignedTo.Id == userId)
                {
                    return true;
                }
            }

            __Log.Info("AppointmentDetail.AppointmentHasUserAssigned() Exit");
            return false;
        }

        /// <summary>
        /// Hides and disables the response buttons.
        /// </summary>
        private void DisableControls()
        {
            this.acceptancePanel.IsEnabled = false;
            this.acceptancePanel.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Generates the combobox values.
        /// </summary>
        private void GetInitialFormInfo()
        {
            __Log.Info("AppointmentDetail.GetInitialFormInfo() Enter");

            // The assignment rows are built first, then each combo gets a fresh list from the
            // services before the selection loops below.
            this.CreateOrRefeshAssignmentCollection();
            this.appointmentTypeCombo.ItemsSource = AppointmentService.GetAppointmentTypes(false);
            this.priorityCombo.ItemsSource = AppointmentService.GetPriorities();
            this.statusCombo.ItemsSource = AppointmentService.GetStatuses();
            this.categoryCombo.ItemsSource = AppointmentService.GetCategories(false);
            this.contactCombo.ItemsSource = ContactService.GetInstance().GetContactRefs();
            AppointmentAssignmentDTO assignment;

            #region

            // A new appointment takes the first item flagged IsDefault. A saved one takes the item
            // whose id matches its current value. If nothing matches, no item is selected, and
            // Save then stores null for that field.
            foreach (AppointmentType type in this.appointmentTypeCombo.ItemsSource)
            {
                if (this.__AppointmentDetail.Id == -1 && type.IsDefault)
                {
                    appointmentTypeCombo.SelectedItem = type;
                    break;
                }
                else if (__AppointmentDetail.AppointmentType != null)
                {
                    if (__AppointmentDetail.AppointmentType.AppointmentTypeId == type.AppointmentTypeId)
                    {
                        appointmentTypeCombo.SelectedItem = type;
                        break;
                    }
                }
            }

            foreach (AppointmentPriority priority in this.priorityCombo.ItemsSource)
            {
                if (this.__AppointmentDetail.Id == -1 && priority.IsDefault)
                {
                    priorityCombo.SelectedItem = priority;
                    break;
                }
                else if (this.__AppointmentDetail.Priority != null)
                {
                    if (priority.AppointmentPriorityId == this.__AppointmentDetail.Priority.AppointmentPriorityId)
                    {
                        this.priorityCombo.SelectedItem = priority;
                        break;
                    }
                }
            }

            foreach (AppointmentStatus appStatus in this.statusCombo.ItemsSource)
            {
                if (this.__AppointmentDetail.Id == -1 && appStatus.IsDefault)
                {
                    this.statusCombo.SelectedItem = appStatus;
                    break;
                }
                else if (this.__AppointmentDetail.Status != null)
                {
                    if (this.__AppointmentDetail.Status.StatusId == appStatus.StatusId)
                    {
                        this.statusCombo.SelectedItem = appStatus;
                        break;
                    }
                }
            }

            foreach (AppointmentCategory category in this.categoryCombo.ItemsSource)
            {
                if (this.__AppointmentDetail.Id == -1 && category.IsDefault)
                {
                    categoryCombo.SelectedItem = category;
                    break;
                }
                else if (__AppointmentDetail.Category != null)
                {
                    if (__AppointmentDetail.Category.AppointmentCategoryId == category.AppointmentCategoryId)
                    {
                        categoryCombo.SelectedItem = category;
                        break;
                    }
                }
            }

            // Matches the contact by Id. When the appointment has no contact, the entry with Id -1
            // is selected if the list contains one.
            foreach (ContactRefDTO contact in this.contactCombo.ItemsSource)
            {
                if (this.__AppointmentDetail.Contact != null && this.__AppointmentDetail.Contact.Id == contact.Id)
                {
                    this.contactCombo.SelectedItem = contact;
                    break;
                }
                else if (this.__AppointmentDetail.Contact == null && contact.Id == -1)
                {
                    this.contactCombo.SelectedItem = contact;
                    break;
                }
            }
            

            #endregion

            #region

            // Clearing first means repeated setup rebuilds the buttons instead of adding
            // duplicates.
            this.acceptancePanel.Children.Clear();

            // One button per acceptance type, only for active appointments. Each button carries
            // its AcceptanceType as DataContext, which cmdMark_Click reads back.
            if (this.__AppointmentDetail != null && this.__AppointmentDetail.IsActive)
            {
                List<AcceptanceType> acceptanceTypes = AppointmentService.GetAcceptanceTypes();
                foreach (var item in acceptanceTypes)
                {
                    Button btn = new Button();
                    btn.DataContext = item;
                    btn.Content = item.AcceptanceName;
                    btn.Click += new RoutedEventHandler(cmdMark_Click);
                    btn.Margin = new Thickness(5, 0, 0, 0);
                    this.acceptancePanel.Children.Add(btn);
                }
            }


            // Shows an earlier response only when the current user has an assignment with both
            // RespondedOn and AcceptanceType set. RespondedOn is converted to local time because
            // cmdMark_Click stores it in UTC.
            if (__AppointmentDetail != null && __AppointmentDetail.Id != -1)
            {
                assignment = __GetCurrentAssignment();
                if (assignment != null)
                {
                    if (assignment.RespondedOn != null)
                    {
                        if (assignment.AcceptanceType != null)
                        {
                            // Add label to show how the person has responded.
                            string response = assignment.AcceptanceType.AcceptanceName;
                            StringBuilder text = new StringBuilder();
                            text.AppendFormat(LocalizedStrings.GetText2130839458(), response, assignment.RespondedOn.Value.ToLocalTime().ToString("g"));
                            responseLabel.Content = text.ToString();
                            responseLabel.Margin = new Thickness(5, 0, 0, 0);
                            this.acceptancePanel.Children.Add(responseLabel);
                        }
                    }
                }
            }


            __Log.Info("AppointmentDetail.GetInitialFormInfo() Exit");

            #endregion
        }

        /// <summary>
        /// A new appointment is simply closed. A saved one asks for confirmation; after Yes the
        /// window closes whether the delete succeeded or failed, and after No it stays open.
        /// </summary>
        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            __Log.Info("AppointmentDetail.btnDelete_Click() Enter");

            if (__AppointmentDetail.Id == -1)
            {
                this.Close();
            }
            else
            {
                MessageBoxResult result = MessageBox.Show(LocalizedStrings.GetText2130850451(), LocalizedStrings.GetText2130852351(), MessageBoxButton.YesNo, MessageBoxImage.Warning);
                if (result == MessageBoxResult.Yes)
                {
                    try
                    {
                        AppointmentService.DeleteAppointment(__AppointmentDetail);
                    }
                    catch
                    {
                        MessageBox.Show(LocalizedStrings.GetText2130850891(), LocalizedStrings.GetText2130851322(), MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    finally
                    {
                        this.Close();
                    }
                }
            }

            __Log.Info("AppointmentDetail.btnDelete_Click() Exit");
        }

        /// <summary>
        /// Merges the existing assignments, keyed by user Id, with every user from UserDirectory.
        /// Users without an assignment get a row with both flags false, so the list view shows
        /// everyone. If a user Id appears twice in AssignedTo, the later row wins.
        /// </summary>
        private void CreateOrRefeshAssignmentCollection()
        {
            __Log.Info("AppointmentDetail.CreateOrRefeshAssignmentCollection() Enter");

            // Get the assignments of the selected appointment and create a dictionary of UserId and assignment.
            Dictionary<long, AppointmentAssignmentDTO> lookup = new Dictionary<long, AppointmentAssignmentDTO>();
            AppointmentAssignmentDTO appAssignment;

            if (__AppointmentDetail != null && __AppointmentDetail.AssignedTo != null)
            {
                foreach (AppointmentAssignmentDTO item in __AppointmentDetail.AssignedTo)
                {
                    item.IsOptional = item.IsOptional;
                    item.IsRequired = item.IsRequired;
                    lookup[item.AssignedTo.Id] = item;
                }
            }

            // Get the list of all users and for those that are not assigned to the selected appointment, insert an entry into the dictionary
            foreach (UserRefDTO currentUser in UserDirectory.GetUsers())
            {
                if (!lookup.ContainsKey(currentUser.Id))
                {
                    appAssignment = new AppointmentAssignmentDTO();
                    appAssignment.AssignedTo = currentUser;
                    // Added rows on a saved appointment carry the appointment Id; rows on a new
                    // appointment keep the DTO's default Id.
                    if (__AppointmentDetail.Id != -1)
                    {
                        appAssignment.Id = __AppointmentDetail.Id;
                    }

                    appAssignment.IsRequired = false;
                    appAssignment.IsOptional = false;
                    lookup[currentUser.Id] = appAssignment;
                }
            }

            // Finally, populate the collection that will be bound to the datagrid.
            this.__AssignmentCollection.Clear();
            // The dictionary values are copied into the observable collection after it is cleared,
            // which replaces every row.
            foreach (AppointmentAssignmentDTO item in lookup.Values.ToList())
            {
                this.__AssignmentCollection.Add(item);
            }

            __Log.Info("AppointmentDetail.CreateOrRefeshAssignmentCollection() Exit");
        }

        /// <summary>
        /// The first full setup of the form happens here, once the window has loaded.
        /// </summary>
        private void topfin_Loaded(object sender, RoutedEventArgs e)
        {
            __Log.Info("AppointmentDetail.topfin_DataContextChanged() Enter");

            this.single_user_details();
            
            __Log.Info("AppointmentDetail.topfin_DataContextChanged() Exit");
        }

        /// <summary>
        /// Splits the list width by fixed fractions that sum to 1.0. At 600 pixels the first four
        /// columns get 300, 60, 60 and 180, and any further columns keep their width.
        /// </summary>
        private void lstAssignment_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            __Log.Info("AppointmentDetail.lstAssignment_SizeChanged() Enter");

            double[] colSizes = new double[] { 0.5, 0.1, .1, .3 };
            GridView myGridView = this.assignmentListView.View as GridView;
            if (e.WidthChanged && myGridView.Columns.Count > 0)
            {
                for (int i = 0; i < Math.Min(colSizes.Length, myGridView.Columns.Count); i++)
                {
                    myGridView.Columns[i].Width = assignmentListView.ActualWidth * colSizes[i];
                }
            }

            __Log.Info("AppointmentDetail.lstAssignment_SizeChanged() Exit");
        }

        /// <summary>
        /// Returns the current user's assignment on a saved appointment; it returns null for a new
        /// appointment or when the user is not assigned.
        /// </summary>
        private AppointmentAssignmentDTO __GetCurrentAssignment()
        {
            __Log.Info("AppointmentDetail.GetCurrentAssignment() Enter");

            if (__AppointmentDetail != null && __AppointmentDetail.Id != -1)
            {
                foreach (AppointmentAssignmentDTO assignment in __AppointmentDetail.AssignedTo)
                {
                    if (assignment.AssignedTo.Id == CurrentSession.GetCurrentUser().Id)
                    {
                        return assignment;
                    }
                }
            }

            __Log.Info("AppointmentDetail.GetCurrentAssignment() Exit");
            return null;
        }

        /// <summary>
        /// Records the clicked response for the current user and updates the label. AcceptanceType,
        /// Id and RespondedOn are set on the assignment before the service call, so they stay
        /// changed even if the call fails.
        /// </summary>
        private void cmdMark_Click(object sender, RoutedEventArgs e)
        {
            __Log.Info("cmdMark_Click() Enter");

            AppointmentAssignmentDTO assignment = this.__GetCurrentAssignment();
            if (assignment != null)
            {
                AcceptanceType item = (sender as Button).DataContext as AcceptanceType;
                if (item != null)
                {
                    assignment.AcceptanceType = item;
                    assignment.Id = Appointment.Id;

                    try
                    {
                        assignment.RespondedOn = DateTime.UtcNow;
                        AppointmentService.EditAppointmentAssignment(assignment);

                        // Update the response that is shown to the user.
                        string response = item.AcceptanceName;
                        // Removing before adding moves the label to the end of the panel without
                        // adding it twice.
                        this.acceptancePanel.Children.Remove(this.responseLabel);
                        StringBuilder strResponse = new StringBuilder();
                        strResponse.AppendFormat(LocalizedStrings.GetText2130839458(), response, DateTime.Now.ToString("g"));
                        this.responseLabel.Content = strResponse.ToString();
                        this.acceptancePanel.Children.Add(this.responseLabel);
                    }
                    catch
                    {
                        MessageBox.Show(LocalizedStrings.GetText2130850872(), LocalizedStrings.GetText2130851322(), MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }

            __Log.Info("cmdMark_Click() Exit");
        }

        /// <summary>
        /// Clicks whose source is not a column header are ignored; header clicks toggle the sort of
        /// that list view.
        /// </summary>
        private void GridViewColumnHeaderClickedHandlerUsers(object sender, RoutedEventArgs e)
        {
            GridViewColumnHeader headerClicked = e.OriginalSource as GridViewColumnHeader;
            if (headerClicked != null)
            {
                ListViewSortBehavior.ToggleSort(sender as ListView, e.OriginalSource as GridViewColumnHeader);
            }
        }

        /// <summary>
        /// Keeps Required and Optional exclusive within a row by unticking the sibling box named
        /// chkOptional. Unticking does not raise Checked, so the two handlers do not trigger each
        /// other.
        /// </summary>
        void cbxIsRequired_Checked(object sender, RoutedEventArgs e)
        {
            __Log.Info("AppointmentDetail.cbxIsRequired_Checked() Enter");

            CheckBox currentCheckbox = sender as CheckBox;
            AppointmentAssignmentDTO assignment = currentCheckbox.DataContext as AppointmentAssignmentDTO;

            if (assignment != null)
            {
                if (currentCheckbox.IsChecked == true)
                {
                    ListViewItem item = CellEventHelper.FindAncestor<ListViewItem>(currentCheckbox);
                    CheckBox isOptional = CellEventHelper.FindChildByName("chkOptional", item) as CheckBox;
                    if (isOptional != null)
                    {
                        isOptional.IsChecked = false;
                    }
                }
            }

            __Log.Info("AppointmentDetail.cbxIsRequired_Checked() Exit");
        }

        /// <summary>
        /// Mirror of cbxIsRequired_Checked: ticking Optional unticks chkRequired in the same row.
        /// </summary>
        void cbxOptional_Checked(object sender, RoutedEventArgs e)
        {
            __Log.Info("AppointmentDetail.cbxOptional_Checked() Enter");

            CheckBox currentCheckbox = sender as CheckBox;
            AppointmentAssignmentDTO assignment = currentCheckbox.DataContext as AppointmentAssignmentDTO;

            if (assignment != null)
            {
                // Finding checkbox in listview item
                if (currentCheckbox.IsChecked == true)
                {
                    ListViewItem item = CellEventHelper.FindAncestor<ListViewItem>(currentCheckbox);
                    CheckBox isRequired = CellEventHelper.FindChildByName("chkRequired", item) as CheckBox;
                    if (isRequired != null)
                    {
                        isRequired.IsChecked = false;
                    }
                }
            }

            __Log.Info("AppointmentDetail.cbxOptional_Checked() Exit");
        }

        /// <summary>
        /// The endPicker check guards against the field not being assigned yet. When both pickers
        /// hold values, the end resets to the start plus 30 minutes, discarding the previous
        /// length: a start moved to 14:00 gives an end of 14:30. An empty end stays empty.
        /// </summary>
        private void AppointmentDetail_DueDateValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (this.endPicker != null)
            {
                DateTime? end = this.endPicker.Value;
                if (end != null && this.startPicker.Value != null)
                {
                    this.endPicker.Value = this.startPicker.Value.Value.Add(new TimeSpan(0, 30, 0));
                }
            }
        }

        /// <summary>
        /// If the end is moved to or before the start, the start is pulled back to 30 minutes
        /// before the end: with a start of 15:00 and a new end of 14:45, the start becomes 14:15.
        /// An empty end makes the comparison false, so nothing changes.
        /// </summary>
        private void AppointmentDetail_EndDateValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (this.startPicker != null)
            {
                DateTime? start = this.startPicker.Value;
                if (start != null)
                {
                    if (this.startPicker.Value >= this.endPicker.Value)
                    {
                        this.startPicker.Value = this.endPicker.Value.Value.Add(new TimeSpan(0, (-30), 0));
                    }
                }
            }
        }

        #endregion

    }
}
