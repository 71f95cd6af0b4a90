namespace App {
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Data;
    using System.Diagnostics;
    using System.Net.NetworkInformation;
    using System.Printing;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Shapes;

    public sealed class ContactEditWindow : DialogWindowBase, IComponentConnector {
        private CalendarService.DTO.ContactDetailDTO contact;
        internal ContactEditWindow rootWindow;
        internal TextBox titleTextBox;
        internal Ellipse closeEllipse;
        internal TabAwareComboBox contactTypeComboBox;
        internal TextBox detailTextBox1;
        internal TextBox detailTextBox2;
        internal TextBox detailTextBox3;
        internal TextBox detailTextBox4;
        internal TextBox detailTextBox5;
        internal TextBox emailTextBox;
        internal TextBox detailTextBox7;
        internal TextBox detailTextBox8;
        internal TextBox detailTextBox9;
        internal TextBox detailTextBox10;
        internal TextBox detailTextBox11;
        internal TextBox detailTextBox12;
        internal TextBox detailTextBox13;
        internal TextBox detailTextBox14;
        internal TextBox detailTextBox15;
        internal TextBox detailTextBox16;
        internal TextBox detailTextBox17;
        internal TabAwareComboBox countryComboBox;
        internal Button saveAndNewButton;
        internal Button saveAndCloseButton;
        internal Button cancelButton;
        internal Button deleteButton;
        internal Label lastModifiedByLabel;
        internal Label lastModifiedOnLabel;
        private bool contentLoaded;
        private bool saved;
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(ResourceStrings.GetString(2130856844));

        public ContactEditWindow(Window owner, CalendarService.DTO.ContactDetailDTO contactDetail = null) {
            ContactEditWindow.Log.Info(ResourceStrings.GetString(2130856911));
            this.SetSaved(false);
            base.Owner = owner;
            this.InitializeComponent();
            this.LoadContact(contactDetail);
            ContactEditWindow.Log.Info(ResourceStrings.GetString(2130856878));
        }

        internal bool GetSaved() {
            return this.saved;
        }

        internal void SetSaved(bool value) {
            this.saved = value;
        }

        private void CloseEllipse_MouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            base.Close();
        }

        private void SaveAndCloseButton_Click(object sender, RoutedEventArgs e) {
            ContactEditWindow.Log.Info(ResourceStrings.GetString(2130860998));
            this.contact.ContactType = this.contactTypeComboBox.SelectedItem as CalendarService.ContactType;
            this.contact.Address.Country = this.countryComboBox.SelectedItem as CalendarService.Country;
            if (this.ValidateContact()) {
                try {
                    ContactService2.SaveContact(this.contact);
                    base.Close();
                } catch {
                    MessageBox.Show(LocalizedStrings.GetText2130850872(), LocalizedStrings.GetText2130851322(), MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            } else {
                e.Handled = true;
            }
            ContactService.GetInstance().Refresh(true);
            ContactEditWindow.Log.Info(ResourceStrings.GetString(2130860968));
        }

        private void DeleteButton_Click(object sender, RoutedEventArgs e) {
            ContactEditWindow.Log.Info(ResourceStrings.GetString(2130861668));
            if (this.contact.Id == -1L) {
                base.Close();
            } else {
                MessageBoxResult result = MessageBox.Show(LocalizedStrings.GetText2130850451(), LocalizedStrings.GetText2130852351(), MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
                if (result == MessageBoxResult.Yes) {
                    try {
                        ContactService2.DeleteContact(this.contact);
                    } catch {
                        MessageBox.Show(LocalizedStrings.GetText2130850891(), LocalizedStrings.GetText2130851322(), MessageBoxButton.OK, MessageBoxImage.Hand);
                    } finally {
                        base.Close();
                    }
                }
            }
            ContactEditWindow.Log.Info(ResourceStrings.GetString(2130861634));
        }

        private void SaveAndNewButton_Click(object sender, RoutedEventArgs e) {
            ContactEditWindow.Log.Info(ResourceStrings.GetString(2130860118));
            this.contact.ContactType = this.contactTypeComboBox.SelectedItem as CalendarService.ContactType;
            this.contact.Address.Country = this.countryComboBox.SelectedItem as CalendarService.Country;
            if (this.ValidateContact()) {
                try {
                    ContactService2.SaveContact(this.contact);
                } catch {
                    MessageBox.Show(LocalizedStrings.GetText2130850872(), LocalizedStrings.GetText2130851322(), MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }
                this.SetSaved(true);
                ContactService.GetInstance().Refresh(true);
                this.LoadContact(null);
            } else {
                e.Handled = true;
            }
            ContactEditWindow.Log.Info(ResourceStrings.GetString(2130860091));
        }

        private bool ValidateContact() {
            if (this.contactTypeComboBox.SelectedItem == null) {
                MessageBox.Show(LocalizedStrings.GetText2130891478(), LocalizedStrings.GetText2130850827(), MessageBoxButton.OK, MessageBoxImage.Hand);
                this.contactTypeComboBox.Focus();
                this.contactTypeComboBox.IsDropDownOpen = true;
                return false;
            }
            if (string.IsNullOrWhiteSpace(this.detailTextBox2.Text)) {
                MessageBox.Show(LocalizedStrings.GetText2130850967(), LocalizedStrings.GetText2130850827(), MessageBoxButton.OK, MessageBoxImage.Hand);
                this.detailTextBox2.Focus();
                return false;
            }
            if (string.IsNullOrWhiteSpace(this.detailTextBox3.Text)) {
                MessageBox.Show(LocalizedStrings.GetText2130850967(), LocalizedStrings.GetText2130850827(), MessageBoxButton.OK, MessageBoxImage.Hand);
                this.detailTextBox3.Focus();
                return false;
            }
            if (!string.IsNullOrWhiteSpace(this.emailTextBox.Text) && !SmtpMailer.IsValidEmail(this.emailTextBox.Text)) {
                MessageBox.Show(LocalizedStrings.GetText2130890766(), LocalizedStrings.GetText2130850827(), MessageBoxButton.OK, MessageBoxImage.Hand);
                this.emailTextBox.Focus();
                return false;
            }
            int duplicateCheck = ContactService.GetInstance().FindDuplicateContact(this.contact);
            if (duplicateCheck == -1) {
                if (MessageBoxResult.No == MessageBox.Show(LocalizedStrings.GetText2130850187(), LocalizedStrings.GetText2130890962(), MessageBoxButton.YesNo, MessageBoxImage.Exclamation)) {
                    return false;
                }
                return true;
            }
            if (duplicateCheck == -2) {
                if (MessageBoxResult.No == MessageBox.Show(LocalizedStrings.GetText2130851431(), LocalizedStrings.GetText2130890962(), MessageBoxButton.YesNo, MessageBoxImage.Exclamation)) {
                    return false;
                }
                return true;
            }
            if (duplicateCheck == -3) {
                if (MessageBoxResult.No == MessageBox.Show(LocalizedStrings.GetText2130850224(), LocalizedStrings.GetText2130890962(), MessageBoxButton.YesNo, MessageBoxImage.Exclamation)) {
                    return false;
                }
                return true;
            }
            return true;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e) {
            ContactEditWindow.Log.Info(ResourceStrings.GetString(2130861814));
            this.contactTypeComboBox.ItemsSource = ContactService2.GetContactTypes(false);
            foreach (CalendarService.ContactType contactType in this.contactTypeComboBox.ItemsSource) {
                if ((this.contact.Id == -1L) && contactType.IsDefault) {
                    this.contactTypeComboBox.SelectedItem = contactType;
                    break;
                }
                if ((this.contact.ContactType != null) && (contactType.ContactTypeId == this.contact.ContactType.ContactTypeId)) {
                    this.contactTypeComboBox.SelectedItem = contactType;
                    break;
                }
            }
            this.countryComboBox.ItemsSource = ContactService2.GetCountries();
            foreach (CalendarService.Country country in this.countryComboBox.ItemsSource) {
                if ((this.contact.Address != null) && ((this.contact.Address.Country != null) && (this.contact.Address.Country.CountryId == country.CountryId))) {
                    this.countryComboBox.SelectedItem = country;
                    break;
                } else if (country.IsDefault) {
                    this.countryComboBox.SelectedItem = country;
                }
            }
            ContactEditWindow.Log.Info(ResourceStrings.GetString(2130861782));
        }

        private void LoadContact(CalendarService.DTO.ContactDetailDTO contactDetail) {
            ContactEditWindow.Log.Info(ResourceStrings.GetString(2130856858));
            if (contactDetail == null) {
                this.contact = new CalendarService.DTO.ContactDetailDTO();
                this.contact.Id = -1L;
                this.lastModifiedByLabel.Content = string.Empty;
                this.lastModifiedOnLabel.Content = string.Empty;
                this.titleTextBox.Text = LocalizedStrings.GetText2130853428() + ResourceStrings.GetString(2130860403) + LocalizedStrings.GetText2130846325();
            } else {
                this.contact = contactDetail;
                if (this.contact.LastModifiedBy != null) {
                    this.lastModifiedByLabel.Content = LocalizedStrings.GetText2130849409() + this.contact.LastModifiedBy.FullName;
                } else {
                    this.lastModifiedByLabel.Content = string.Empty;
                }
                this.lastModifiedOnLabel.Content = LocalizedStrings.GetText2130849430() + this.contact.LastModifiedOn.ToString(ResourceStrings.GetString(2130860413));
                this.titleTextBox.Text = LocalizedStrings.GetText2130853428() + ResourceStrings.GetString(2130860403) + LocalizedStrings.Text2130851387;
            }
            if (!this.contact.IsActive) {
                this.deleteButton.IsEnabled = false;
            }
            if (this.contact.Address == null) {
                this.contact.Address = new CalendarService.DTO.AddressDTO();
                this.contact.Address.AddressId = -1L;
            }
            base.DataContext = this.contact;
            ContactEditWindow.Log.Info(ResourceStrings.GetString(2130856010));
        }

        [GeneratedCode("PresentationBuildTasks", "4.0.0.0"), DebuggerNonUserCode]
        public void InitializeComponent() {
            if (!this.contentLoaded) {
                this.contentLoaded = true;
                Uri resourceLocator = new Uri(ResourceStrings.GetString(2130855993), UriKind.Relative);
                Application.LoadComponent(this, resourceLocator);
            }
        }

        [DebuggerNonUserCode, GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        internal Delegate ResolveDelegate(Type delegateType, string handler) {
            return Delegate.CreateDelegate(delegateType, this, handler);
        }

        [EditorBrowsable(EditorBrowsableState.Never), DebuggerNonUserCode, GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        void IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId) {
                case 1:
                    this.rootWindow = (ContactEditWindow) target;
                    return;

                case 2:
                    ((CommandBinding) target).Executed += new ExecutedRoutedEventHandler(this.SaveAndCloseButton_Click);
                    return;

                case 3:
                    ((CommandBinding) target).Executed += new ExecutedRoutedEventHandler(this.SaveAndNewButton_Click);
                    return;

                case 4:
                    this.titleTextBox = (TextBox) target;
                    this.titleTextBox.AddHandler(Mouse.PreviewMouseDownEvent, new MouseButtonEventHandler(this.TitleTextBox_PreviewMouseDown));
                    return;

                case 5:
                    this.closeEllipse = (Ellipse) target;
                    this.closeEllipse.MouseLeftButtonUp += new MouseButtonEventHandler(this.CloseEllipse_MouseLeftButtonUp);
                    return;

                case 6:
                    this.contactTypeComboBox = (TabAwareComboBox) target;
                    return;

                case 7:
                    this.detailTextBox1 = (TextBox) target;
                    return;

                case 8:
                    this.detailTextBox2 = (TextBox) target;
                    return;

                case 9:
                    this.detailTextBox3 = (TextBox) target;
                    return;

                case 10:
                    this.detailTextBox4 = (TextBox) target;
                    return;

                case 11:
                    this.detailTextBox5 = (TextBox) target;
                    return;

                case 12:
                    this.emailTextBox = (TextBox) target;
                    return;

                case 13:
                    this.detailTextBox7 = (TextBox) target;
                    return;

                case 14:
                    this.detailTextBox8 = (TextBox) target;
                    return;

                case 15:
                    this.detailTextBox9 = (TextBox) target;
                    return;

                case 0x10:
                    this.detailTextBox10 = (TextBox) target;
                    return;

                case 0x11:
                    this.detailTextBox11 = (TextBox) target;
                    return;

                case 0x12:
                    this.detailTextBox12 = (TextBox) target;
                    return;

                case 0x13:
                    this.detailTextBox13 = (TextBox) target;
                    return;

                case 20:
                    this.detailTextBox14 = (TextBox) target;
                    return;

                case 0x15:
                    this.detailTextBox15 = (TextBox) target;
                    return;

                case 0x16:
                    this.detailTextBox16 = (TextBox) target;
                    return;

                case 0x17:
                    this.detailTextBox17 = (TextBox) target;
                    return;

                case 0x18:
                    this.countryComboBox = (TabAwareComboBox) target;
                    return;

                case 0x19:
                    this.saveAndNewButton = (Button) target;
                    this.saveAndNewButton.Click += new RoutedEventHandler(this.SaveAndNewButton_Click);
                    return;

                case 0x1a:
                    this.saveAndCloseButton = (Button) target;
                    this.saveAndCloseButton.Click += new RoutedEventHandler(this.SaveAndCloseButton_Click);
                    return;

                case 0x1b:
                    this.cancelButton = (Button) target;
                    return;

                case 0x1c:
                    this.deleteButton = (Button) target;
                    this.deleteButton.Click += new RoutedEventHandler(this.DeleteButton_Click);
                    return;

                case 0x1d:
                    this.lastModifiedByLabel = (Label) target;
                    return;

                case 30:
                    this.lastModifiedOnLabel = (Label) target;
                    return;
            }
            this.contentLoaded = true;
        }
    }
}
