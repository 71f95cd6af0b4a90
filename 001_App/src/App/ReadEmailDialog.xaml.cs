/*
 * Lets the user create, edit, status-update or delete a calendar task, and edit the company email
 * account with its SMTP settings. TaskDetailWindow sets its working task DTO in LoadTask, which
 * runs from the constructor and again after Save & New. Window_Loaded then fills the lookup combos
 * and preselects entries from that task. SaveTask copies the control values back into the task
 * and, on success, refreshes the shared TaskCache and raises the isSaved flag. EmailSettingsPanel
 * loads the stored address, password and domain table when it is built. Its Save checks the
 * address, encrypts the password and stores the account and the matching SMTP domain record.
 */
#pragma warning disable 1591

namespace App {
    
    
    /// <summary>
    /// TaskDetailWindow
    /// </summary>
    public sealed partial class TaskDetailWindow : DialogWindowBase, System.Windows.Markup.IComponentConnector {
        
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(ResourceStrings.GetString(2130891780));
        
        /// <summary>
        /// Working task bound as DataContext. An Id of -1 marks a task that is not yet stored, and
        /// the save, delete and preselection logic all test for that value.
        /// </summary>
        private CalendarService.DTO.TaskDetailDTO task;
        
        /// <summary>
        /// Assignee to preselect for a new task only. SaveAndNew clears it so that the next blank
        /// task falls back to the current user.
        /// </summary>
        private System.Nullable<long> preselectedAssigneeId = default(System.Nullable<long>);
        
        /// <summary>
        /// Set to true after any successful save, including one made by Save &amp; New before the
        /// window closes, so the caller can read it through GetIsSaved.
        /// </summary>
        private bool isSaved;
        
        /// <summary>
        /// LoadTask must run after InitializeComponent because it writes to named controls.
        /// Window_Loaded later reads the task it sets.
        /// </summary>
        public TaskDetailWindow(System.Windows.Window owner, CalendarService.DTO.TaskDetailDTO taskDetail = null, System.Nullable<System.DateTime> dueDate = null, System.Nullable<long> assigneeId = null) {
            Log.Info(ResourceStrings.GetString(2130891853));
            SetIsSaved(false);
            Owner = owner;
            preselectedAssigneeId = assigneeId;
            InitializeComponent();
            LoadTask(taskDetail, dueDate);
            Log.Info(ResourceStrings.GetString(2130891817));
        }
        
        internal bool GetIsSaved() {
            return isSaved;
        }
        
        internal void SetIsSaved(bool value) {
            isSaved = value;
        }
        
        private void CloseEllipse_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            Close();
        }
        
        /// <summary>
        /// If the save fails, the window stays open and the routed event is marked handled so it
        /// goes no further.
        /// </summary>
        private void SaveAndClose(object sender, System.Windows.RoutedEventArgs e) {
            Log.Info(ResourceStrings.GetString(2130860998));
            if (SaveTask()) {
                Close();
            } else {
                e.Handled = true;
            }
            Log.Info(ResourceStrings.GetString(2130860968));
        }
        
        /// <summary>
        /// Chooses between two save paths using editGrid.IsEnabled. When it is enabled, the subject
        /// and type are required and the whole task is stored. When it is disabled, which LoadTask
        /// does for tasks created by another user, only the status and progress note are sent.
        /// </summary>
        private bool SaveTask() {
            Log.Info(ResourceStrings.GetString(2130869834));
            if (editGrid.IsEnabled) {
                if (string.IsNullOrWhiteSpace(subjectBox.Text)) {
                    System.Windows.MessageBox.Show(LocalizedStrings.GetText2130893846(), LocalizedStrings.GetText2130850827(), System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                    subjectBox.Focus();
                    return false;
                }
                if (typeCombo.SelectedItem == null) {
                    System.Windows.MessageBox.Show(LocalizedStrings.GetText2130894665(), LocalizedStrings.GetText2130850827(), System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                    typeCombo.Focus();
                    typeCombo.IsDropDownOpen = true;
                    return false;
                }
                // The due date from before the edit is kept and passed to the service with the
                // task. If the picker is empty, the old value is kept, so a blank picker never
                // clears the date.
                System.DateTime previousDueDate = task.DueDateTime;
                task.DueDateTime = dueDatePicker.Value ?? previousDueDate;
                task.Priority = priorityCombo.SelectedItem as CalendarService.TaskPriority;
                task.TaskType = typeCombo.SelectedItem as CalendarService.TaskType;
                task.AssignedTo = assigneeCombo.SelectedItem as CalendarService.DTO.UserRefDTO;
                task.Status = statusCombo.SelectedItem as CalendarService.TaskStatus;
                // The contact is only overwritten when one is selected, so an empty selection
                // leaves the task's existing contact in place.
                if (contactCombo.SelectedItem != null) {
                    task.Contact = contactCombo.SelectedItem as CalendarService.DTO.ContactRefDTO;
                }
                try {
                    TaskService.SaveTask(task, previousDueDate);
                } catch {
                    // On failure the due date is converted with ToLocalTime before the error is
                    // shown. The method then returns false, which keeps the dialog open.
                    task.DueDateTime = task.DueDateTime.ToLocalTime();
                    System.Windows.MessageBox.Show(LocalizedStrings.GetText2130850872(), LocalizedStrings.GetText2130851322(), System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                    return false;
                }
            } else {
                try {
                    TaskService.UpdateTaskStatus(task.Id, statusCombo.SelectedItem as CalendarService.TaskStatus, progressNoteBox.Text);
                } catch {
                    System.Windows.MessageBox.Show(LocalizedStrings.GetText2130850872(), LocalizedStrings.GetText2130851322(), System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                    return false;
                }
            }
            // Reached only when either save path succeeded. The cache refresh and the isSaved flag
            // are skipped on every failure.
            TaskCache.GetInstance().Refresh(true);
            SetIsSaved(true);
            Log.Info(ResourceStrings.GetString(2130869802));
            return true;
        }
        
        /// <summary>
        /// After a successful save, the dialog is reset in place to a fresh task with no
        /// caller-supplied due date or assignee.
        /// </summary>
        private void SaveAndNew(object sender, System.Windows.RoutedEventArgs e) {
            Log.Info(ResourceStrings.GetString(2130860118));
            if (!SaveTask()) {
                e.Handled = true;
            } else {
                preselectedAssigneeId = null;
                LoadTask(null, null);
            }
            Log.Info(ResourceStrings.GetString(2130860091));
        }
        
        /// <summary>
        /// A task with an Id other than -1 is treated as existing. Its audit labels are filled and,
        /// when the current user is not its creator, all fields except status and progress note are
        /// locked and delete is disabled. Any other input becomes a new task with Id -1, even a
        /// passed DTO whose Id is already -1.
        /// </summary>
        private void LoadTask(CalendarService.DTO.TaskDetailDTO taskDetail, System.Nullable<System.DateTime> dueDate) {
            Log.Info(ResourceStrings.GetString(2130891791));
            if (taskDetail != null && taskDetail.Id != -1L) {
                task = taskDetail;
                lastModifiedByLabel.Content = LocalizedStrings.GetText2130849409() + task.LastModifiedBy.FullName;
                lastModifiedOnLabel.Content = LocalizedStrings.GetText2130849430() + task.LastModifiedOn.ToString(ResourceStrings.GetString(2130860413));
                headerTextBox.Text = LocalizedStrings.GetText2130894017() + ResourceStrings.GetString(2130860403) + LocalizedStrings.Text2130851387;
                if (task.CreatedBy.Id != CurrentSession.GetCurrentUser().Id) {
                    editGrid.IsEnabled = false;
                    typeCombo.IsEnabled = false;
                    priorityCombo.IsEnabled = false;
                    dueDatePicker.IsEnabled = false;
                    contactCombo.IsEnabled = false;
                    subjectBox.IsEnabled = false;
                    notesBox.IsEnabled = false;
                    assigneeCombo.IsEnabled = false;
                    statusCombo.IsEnabled = true;
                    progressNoteBox.IsEnabled = true;
                    deleteButton.IsEnabled = false;
                }
                if (!task.IsActive) {
                    // Inactive tasks cannot be deleted, whoever created them.
                    deleteButton.IsEnabled = false;
                }
            } else {
                task = taskDetail ?? new CalendarService.DTO.TaskDetailDTO();
                task.Id = -1L;
                if (dueDate.HasValue) {
                    task.DueDateTime = dueDate.Value;
                } else {
                    // The default due time is tomorrow at the start of the current hour. For
                    // example, at 14:37 now it becomes tomorrow 14:37 minus 37 minutes, which is
                    // 14:00. Seconds are not cleared.
                    System.DateTime tomorrow = System.DateTime.Now.AddDays(1d);
                    task.DueDateTime = tomorrow.AddMinutes(-System.DateTime.Now.Minute);
                }
                lastModifiedByLabel.Content = string.Empty;
                lastModifiedOnLabel.Content = string.Empty;
                headerTextBox.Text = LocalizedStrings.GetText2130894017() + ResourceStrings.GetString(2130860403) + LocalizedStrings.GetText2130846325();
                editGrid.IsEnabled = true;
            }
            DataContext = task;
            Log.Info(ResourceStrings.GetString(2130892028));
        }
        
        /// <summary>
        /// An unsaved task is simply closed. A stored one is deleted after a Yes confirmation, and
        /// the finally block closes the window whether or not the delete threw.
        /// </summary>
        private void DeleteButton_Click(object sender, System.Windows.RoutedEventArgs e) {
            Log.Info(ResourceStrings.GetString(2130861668));
            if (task.Id == -1L) {
                Close();
            } else if (System.Windows.MessageBox.Show(LocalizedStrings.GetText2130850451(), LocalizedStrings.GetText2130852351(), System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Exclamation) == System.Windows.MessageBoxResult.Yes) {
                try {
                    TaskService.DeleteTask(task);
                } catch {
                    System.Windows.MessageBox.Show(LocalizedStrings.GetText2130850891(), LocalizedStrings.GetText2130851322(), System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                } finally {
                    Close();
                }
            }
            Log.Info(ResourceStrings.GetString(2130861634));
        }
        
        /// <summary>
        /// Lookup lists are fetched each time the window loads, and the selection relies on the
        /// task already set by LoadTask.
        /// </summary>
        private void Window_Loaded(object sender, System.Windows.RoutedEventArgs e) {
            Log.Info(ResourceStrings.GetString(2130861814));
            typeCombo.ItemsSource = TaskService.GetTaskTypes(false);
            priorityCombo.ItemsSource = TaskService.GetTaskPriorities();
            statusCombo.ItemsSource = TaskService.GetTaskStatuses();
            assigneeCombo.ItemsSource = UserDirectory.GetUsers();
            contactCombo.ItemsSource = ContactService.GetInstance().GetContactRefs();
            bool isNew = task.Id == -1L;
            // Takes the first item that is either the default (for new tasks only) or matches the
            // task's type id. In a new task with a type already set, a default listed earlier wins
            // over the match. The priority and status loops below follow the same rule.
            foreach (CalendarService.TaskType taskType in typeCombo.ItemsSource) {
                bool matches = task.TaskType != null && taskType.TypeId == task.TaskType.TypeId;
                if ((isNew && taskType.IsDefault) || matches) {
                    typeCombo.SelectedItem = taskType;
                    break;
                }
            }
            foreach (CalendarService.TaskPriority priority in priorityCombo.ItemsSource) {
                bool matches = task.Priority != null && priority.TaskPriorityId == task.Priority.TaskPriorityId;
                if ((isNew && priority.IsDefault) || matches) {
                    priorityCombo.SelectedItem = priority;
                    break;
                }
            }
            foreach (CalendarService.TaskStatus status in statusCombo.ItemsSource) {
                bool matches = task.Status != null && task.Status.StatusId == status.StatusId;
                if ((isNew && status.IsDefault) || matches) {
                    statusCombo.SelectedItem = status;
                    break;
                }
            }
            // This loop has no break, so the last user that matches a branch stays selected. A
            // preselected id wins for new tasks, the current user is chosen only when a new task
            // has neither an assignee nor a preselection, and otherwise the task's own assignee is
            // selected.
            foreach (CalendarService.DTO.UserRefDTO user in assigneeCombo.ItemsSource) {
                if (isNew && preselectedAssigneeId.HasValue && user.Id == preselectedAssigneeId.Value) {
                    assigneeCombo.SelectedItem = user;
                    continue;
                }
                if (isNew && task.AssignedTo == null && !preselectedAssigneeId.HasValue && CurrentSession.GetCurrentUser().Id == user.Id) {
                    assigneeCombo.SelectedItem = user;
                } else if (task.AssignedTo != null && task.AssignedTo.Id == user.Id) {
                    assigneeCombo.SelectedItem = user;
                }
            }
            foreach (CalendarService.DTO.ContactRefDTO contact in contactCombo.ItemsSource) {
                // A task without a contact selects the list entry whose Id is -1.
                bool matches = task.Contact != null ? task.Contact.Id == contact.Id : contact.Id == -1L;
                if (matches) {
                    contactCombo.SelectedItem = contact;
                    break;
                }
            }
            Log.Info(ResourceStrings.GetString(2130861782));
        }
    }
    
    /// <summary>
    /// EmailSettingsWindow
    /// </summary>
    public sealed partial class EmailSettingsWindow : DialogWindowBase, System.Windows.Markup.IComponentConnector {
        
        public EmailSettingsWindow(System.Windows.Window owner) {
            Owner = owner;
            InitializeComponent();
        }
        
        private void CloseEllipse_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            Close();
        }
        
        /// <summary>
        /// Closes only when Save on the saveTarget element returns true. Any exception is reported
        /// and the window stays open.
        /// </summary>
        private void SaveButton_Click(object sender, System.Windows.RoutedEventArgs e) {
            try {
                if (saveTarget.Save()) {
                    Close();
                }
            } catch {
                System.Windows.MessageBox.Show(LocalizedStrings.GetText2130850872(), LocalizedStrings.GetText2130851322(), System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
            }
        }
    }
    
    /// <summary>
    /// EmailSettingsPanel
    /// </summary>
    public sealed partial class EmailSettingsPanel : System.Windows.Controls.UserControl, IWizardStep, System.Windows.Markup.IComponentConnector {
        
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(ResourceStrings.GetString(2130901113));
        
        /// <summary>
        /// Id of the domain record found for the current address. It is 0 when no known domain
        /// matches, and Save sends it with the SMTP values.
        /// </summary>
        private long domainId;
        
        private CalendarService.DTO.CompanyEmailDTO companyEmail;
        
        private CalendarService.DTO.DomainInfoDTO[] domains;
        
        /// <summary>
        /// Loads the stored account and the domain table before filling the fields.
        /// FillSmtpSettings needs the domains to be set first, because it walks GetDomains.
        /// </summary>
        public EmailSettingsPanel() {
            Log.Info(ResourceStrings.GetString(2130901928));
            InitializeComponent();
            CompanyEmailDTO = EmailSettingsService.GetCompanyEmail();
            SetDomains(EmailSettingsService.GetDomainTypes());
            if (CompanyEmailDTO != null) {
                if (!string.IsNullOrWhiteSpace(CompanyEmailDTO.EmailId)) {
                    emailBox.Text = CompanyEmailDTO.EmailId;
                    FillSmtpSettings(CompanyEmailDTO.EmailId);
                }
                if (!string.IsNullOrWhiteSpace(CompanyEmailDTO.EmailPassword)) {
                    // The stored password is held encrypted and decrypted only for display. Save
                    // encrypts it again.
                    passwordBox.Password = CryptoHelper.DecryptTripleDes(CompanyEmailDTO.EmailPassword);
                }
            }
            Log.Info(ResourceStrings.GetString(2130901905));
        }
        
        public CalendarService.DTO.CompanyEmailDTO CompanyEmailDTO {
            get {
                return companyEmail;
            }
            set {
                companyEmail = value;
            }
        }
        
        public CalendarService.DTO.DomainInfoDTO[] GetDomains() {
            return domains;
        }
        
        public void SetDomains(CalendarService.DTO.DomainInfoDTO[] value) {
            domains = value;
        }
        
        /// <summary>
        /// Clears the three SMTP fields first, so an address whose domain is unknown leaves them
        /// blank and sets domainId to 0.
        /// </summary>
        private void FillSmtpSettings(string emailAddress) {
            Log.Info(ResourceStrings.GetString(2130843893));
            smtpServerBox.Text = string.Empty;
            smtpPortBox.Text = string.Empty;
            sslCheckBox.IsChecked = false;
            // The domain is the text after the first occurrence of the resource separator. If the
            // separator is absent, IndexOf gives -1, plus 1 is 0, and the whole address is used.
            string emailDomain = emailAddress.Substring(emailAddress.IndexOf(ResourceStrings.GetString(2130843868)) + 1);
            foreach (CalendarService.DTO.DomainInfoDTO domainInfo in GetDomains()) {
                // Matches without regard to case, and the first matching domain fills the fields
                // and ends the search.
                if (string.Compare(domainInfo.EmailDomain, emailDomain, true) != 0) {
                    continue;
                }
                smtpServerBox.Text = domainInfo.SMTPServer;
                smtpPortBox.Text = domainInfo.SMTPPort.ToString();
                sslCheckBox.IsChecked = domainInfo.SSL;
                domainId = domainInfo.DomainId;
                return;
            }
            domainId = 0L;
            Log.Info(ResourceStrings.GetString(2130843812));
        }
        
        private void EmailBox_LostFocus(object sender, System.Windows.RoutedEventArgs e) {
            Log.Info(ResourceStrings.GetString(2130843786));
            FillSmtpSettings(emailBox.Text);
            Log.Info(ResourceStrings.GetString(2130844026));
        }
        
        /// <summary>
        /// As a wizard step, this validates by saving, so a step only passes when Save returns
        /// true.
        /// </summary>
        public bool Validate() { return this.Save(); }
        
        public bool Save() {
            Log.Info(ResourceStrings.GetString(2130842066));
            string emailAddress = emailBox.Text;
            // An empty or whitespace address skips the format check and is saved as given.
            if (!string.IsNullOrWhiteSpace(emailAddress) && !SmtpMailer.IsValidEmail(emailAddress)) {
                System.Windows.MessageBox.Show(LocalizedStrings.GetText2130890766(), LocalizedStrings.GetText2130850827(), System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                return false;
            }
            CompanyEmailDTO.EmailId = emailAddress;
            CompanyEmailDTO.EmailPassword = CryptoHelper.EncryptTripleDes(passwordBox.Password);
            EmailSettingsService.SaveCompanyEmail(CompanyEmailDTO);
            // If the port text does not parse, TryParse leaves port at 0, and 0 is stored.
            long port;
            long.TryParse(smtpPortBox.Text, out port);
            CalendarService.DTO.DomainInfoDTO domainInfo = new CalendarService.DTO.DomainInfoDTO();
            domainInfo.SMTPServer = smtpServerBox.Text;
            domainInfo.SMTPPort = port;
            domainInfo.SSL = sslCheckBox.IsChecked.Value;
            domainInfo.DomainId = domainId;
            // Uses the same separator rule as FillSmtpSettings, so the stored domain matches the
            // one used for lookup.
            domainInfo.EmailDomain = emailAddress.Substring(emailAddress.IndexOf(ResourceStrings.GetString(2130843868)) + 1);
            EmailSettingsService.SaveDomainInfo(domainInfo);
            Log.Info(ResourceStrings.GetString(2130842041));
            return true;
        }
        
        public string GetPanelTitle() {
            return LocalizedStrings.Text2130851483;
        }
        
        private void Panel_Loaded(object sender, System.Windows.RoutedEventArgs e) {
            emailBox.Focus();
        }
    }
}

#pragma warning restore 1591
