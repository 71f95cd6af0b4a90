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

    public sealed class UserEditWindow : DialogWindowBase, IComponentConnector {
        private CalendarService.DTO.UserDetailDTO user;
        internal UserEditWindow rootWindow;
        internal TextBox titleTextBox;
        internal Ellipse closeEllipse;
        internal TabAwareComboBox roleComboBox;
        internal TextBox loginTextBox;
        internal PasswordBox passwordBox;
        internal TextBox firstNameTextBox;
        internal TextBox lastNameTextBox;
        internal TextBox detailTextBox1;
        internal TextBox detailTextBox2;
        internal TextBox emailTextBox;
        internal TextBox detailTextBox4;
        internal TextBox detailTextBox5;
        internal TextBox detailTextBox6;
        internal TextBox detailTextBox7;
        internal TextBox detailTextBox8;
        internal TextBox detailTextBox9;
        internal TabAwareComboBox countryComboBox;
        internal Button saveAndNewButton;
        internal Button saveButton;
        internal Button cancelButton;
        internal Button deleteButton;
        internal Label infoLabel1;
        internal Label infoLabel2;
        private bool contentLoaded;
        private bool saved;
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(ResourceStrings.GetString(2130891723));

        public UserEditWindow(Window owner, CalendarService.DTO.UserDetailDTO userDetail = null) {
            UserEditWindow.Log.Info(ResourceStrings.GetString(2130899695));
            this.SetSaved(false);
            base.Owner = owner;
            this.InitializeComponent();
            this.LoadUser(userDetail);
            UserEditWindow.Log.Info(ResourceStrings.GetString(2130899659));
        }

        private void CloseEllipse_MouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            base.Close();
        }

        private void SaveButton_Click(object sender, RoutedEventArgs e) {
            UserEditWindow.Log.Info(ResourceStrings.GetString(2130860998));
            if (!string.IsNullOrWhiteSpace(this.emailTextBox.Text) && !SmtpMailer.IsValidEmail(this.emailTextBox.Text)) {
                MessageBox.Show(LocalizedStrings.GetText2130890766(), LocalizedStrings.GetText2130850827(), MessageBoxButton.OK, MessageBoxImage.Hand);
                e.Handled = true;
            } else {
                this.user.UserRole = this.roleComboBox.SelectedItem as CalendarService.UserRole;
                if (this.SaveUser(this.user)) {
                    UserEditWindow.Log.Info(ResourceStrings.GetString(2130860968));
                    base.Close();
                } else {
                    e.Handled = true;
                }
            }
        }

        private void SaveAndNewButton_Click(object sender, RoutedEventArgs e) {
            UserEditWindow.Log.Info(ResourceStrings.GetString(2130860118));
            this.user.UserRole = this.roleComboBox.SelectedItem as CalendarService.UserRole;
            if (this.SaveUser(this.user)) {
                this.LoadUser(null);
                UserEditWindow.Log.Info(ResourceStrings.GetString(2130860091));
            } else {
                e.Handled = true;
            }
        }

        internal bool GetSaved() {
            return this.saved;
        }

        internal void SetSaved(bool value) {
            this.saved = value;
        }

        private bool SaveUser(CalendarService.DTO.UserDetailDTO userDetail) {
            UserEditWindow.Log.Info(ResourceStrings.GetString(2130899622));
            if (string.IsNullOrWhiteSpace(this.firstNameTextBox.Text) || string.IsNullOrWhiteSpace(this.lastNameTextBox.Text)) {
                MessageBox.Show(LocalizedStrings.GetText2130850967(), LocalizedStrings.GetText2130850827(), MessageBoxButton.OK, MessageBoxImage.Hand);
                return false;
            }
            if ((this.passwordBox.IsEnabled && string.IsNullOrWhiteSpace(this.passwordBox.Password)) || string.IsNullOrWhiteSpace(this.loginTextBox.Text)) {
                MessageBox.Show(LocalizedStrings.GetText2130891675(), LocalizedStrings.GetText2130850827(), MessageBoxButton.OK, MessageBoxImage.Hand);
                return false;
            }
            if (UserCache.GetInstance().ValidateUserName(userDetail) != 0) {
                StringBuilder message = new StringBuilder();
                message.AppendFormat(LocalizedStrings.GetText2130851394(), userDetail.UserName);
                MessageBox.Show(message.ToString(), LocalizedStrings.GetText2130850827(), MessageBoxButton.OK, MessageBoxImage.Hand);
                this.loginTextBox.Focus();
                return false;
            }
            if (this.user.Address != null) {
                this.user.Address.Country = this.countryComboBox.SelectedItem as CalendarService.Country;
            }
            if (this.user.Id == -1L) {
                this.user.Password = CryptoHelper.ComputeMd5Hash(this.passwordBox.Password);
            }
            try {
                UserDirectory.SaveUser(userDetail);
            } catch {
                MessageBox.Show(LocalizedStrings.GetText2130850872(), LocalizedStrings.GetText2130851322(), MessageBoxButton.OK, MessageBoxImage.Hand);
                return false;
            }
            this.SetSaved(true);
            UserCache.GetInstance().Refresh(true);
            UserEditWindow.Log.Info(ResourceStrings.GetString(2130899590));
            return true;
        }

        private void DeleteButton_Click(object sender, RoutedEventArgs e) {
            UserEditWindow.Log.Info(ResourceStrings.GetString(2130861668));
            if (this.user.Id == -1L) {
                base.Close();
            } else if (this.user.Id == CurrentSession.GetCurrentUser().Id) {
                MessageBox.Show(ResourceStrings.GetString(2130899813));
            } else {
                MessageBoxResult result = MessageBox.Show(LocalizedStrings.GetText2130850451(), LocalizedStrings.GetText2130852351(), MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
                if (result == MessageBoxResult.Yes) {
                    try {
                        UserDirectory.DeleteUser(this.user);
                        UserCache.GetInstance().Refresh(true);
                    } catch {
                        MessageBox.Show(LocalizedStrings.GetText2130850891(), LocalizedStrings.GetText2130851322(), MessageBoxButton.OK, MessageBoxImage.Hand);
                    } finally {
                        base.Close();
                    }
                }
            }
            UserEditWindow.Log.Info(ResourceStrings.GetString(2130861634));
        }

        private void Window_Loaded(object sender, RoutedEventArgs e) {
            UserEditWindow.Log.Info(ResourceStrings.GetString(2130899792));
            this.roleComboBox.ItemsSource = UserDirectory.GetUserRoles();
            foreach (CalendarService.UserRole role in this.roleComboBox.ItemsSource) {
                if ((this.user.Id == -1L) && role.IsDefault) {
                    this.roleComboBox.SelectedItem = role;
                    break;
                }
                if ((this.user.UserRole != null) && (role.UserRoleId == this.user.UserRole.UserRoleId)) {
                    this.roleComboBox.SelectedItem = role;
                    break;
                }
            }
            this.countryComboBox.ItemsSource = ContactService2.GetCountries();
            foreach (CalendarService.Country country in this.countryComboBox.ItemsSource) {
                if ((this.user.Address != null) && ((this.user.Address.Country != null) && (this.user.Address.Country.CountryId == country.CountryId))) {
                    this.countryComboBox.SelectedItem = country;
                    break;
                } else if (country.IsDefault) {
                    this.countryComboBox.SelectedItem = country;
                }
            }
            UserEditWindow.Log.Info(ResourceStrings.GetString(2130899765));
        }

        private void LoadUser(CalendarService.DTO.UserDetailDTO userDetail) {
            UserEditWindow.Log.Info(ResourceStrings.GetString(2130856858));
            if (userDetail == null) {
                this.user = new CalendarService.DTO.UserDetailDTO();
                this.user.Id = -1L;
                this.titleTextBox.Text = LocalizedStrings.Text2130890792 + ResourceStrings.GetString(2130860403) + LocalizedStrings.GetText2130846325();
                this.passwordBox.Password = null;
                this.passwordBox.IsEnabled = true;
                this.loginTextBox.IsEnabled = true;
                this.deleteButton.IsEnabled = true;
            } else {
                this.user = userDetail;
                this.titleTextBox.Text = LocalizedStrings.Text2130890792 + ResourceStrings.GetString(2130860403) + LocalizedStrings.Text2130851387;
                this.passwordBox.IsEnabled = false;
                if (this.user.Id == CurrentSession.GetCurrentUser().Id) {
                    this.loginTextBox.IsEnabled = false;
                    this.deleteButton.IsEnabled = false;
                }
            }
            if (!this.user.IsActive) {
                this.deleteButton.IsEnabled = false;
            }
            if (this.user.Address == null) {
                this.user.Address = new CalendarService.DTO.AddressDTO();
                this.user.Address.AddressId = -1L;
            }
            base.DataContext = this.user;
            UserEditWindow.Log.Info(ResourceStrings.GetString(2130856010));
        }

        [DebuggerNonUserCode, GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (!this.contentLoaded) {
                this.contentLoaded = true;
                Uri resourceLocator = new Uri(ResourceStrings.GetString(2130899737), UriKind.Relative);
                Application.LoadComponent(this, resourceLocator);
            }
        }

        [GeneratedCode("PresentationBuildTasks", "4.0.0.0"), DebuggerNonUserCode]
        internal Delegate ResolveDelegate(Type delegateType, string handler) {
            return Delegate.CreateDelegate(delegateType, this, handler);
        }

        [DebuggerNonUserCode, GeneratedCode("PresentationBuildTasks", "4.0.0.0"), EditorBrowsable(EditorBrowsableState.Never)]
        void IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId) {
                case 1:
                    this.rootWindow = (UserEditWindow) target;
                    return;

                case 2:
                    this.titleTextBox = (TextBox) target;
                    this.titleTextBox.AddHandler(Mouse.PreviewMouseDownEvent, new MouseButtonEventHandler(this.TitleTextBox_PreviewMouseDown));
                    return;

                case 3:
                    this.closeEllipse = (Ellipse) target;
                    this.closeEllipse.MouseLeftButtonUp += new MouseButtonEventHandler(this.CloseEllipse_MouseLeftButtonUp);
                    return;

                case 4:
                    this.roleComboBox = (TabAwareComboBox) target;
                    return;

                case 5:
                    this.loginTextBox = (TextBox) target;
                    return;

                case 6:
                    this.passwordBox = (PasswordBox) target;
                    return;

                case 7:
                    this.firstNameTextBox = (TextBox) target;
                    return;

                case 8:
                    this.lastNameTextBox = (TextBox) target;
                    return;

                case 9:
                    this.detailTextBox1 = (TextBox) target;
                    return;

                case 10:
                    this.detailTextBox2 = (TextBox) target;
                    return;

                case 11:
                    this.emailTextBox = (TextBox) target;
                    return;

                case 12:
                    this.detailTextBox4 = (TextBox) target;
                    return;

                case 13:
                    this.detailTextBox5 = (TextBox) target;
                    return;

                case 14:
                    this.detailTextBox6 = (TextBox) target;
                    return;

                case 15:
                    this.detailTextBox7 = (TextBox) target;
                    return;

                case 0x10:
                    this.detailTextBox8 = (TextBox) target;
                    return;

                case 0x11:
                    this.detailTextBox9 = (TextBox) target;
                    return;

                case 0x12:
                    this.countryComboBox = (TabAwareComboBox) target;
                    return;

                case 0x13:
                    this.saveAndNewButton = (Button) target;
                    this.saveAndNewButton.Click += new RoutedEventHandler(this.SaveAndNewButton_Click);
                    return;

                case 20:
                    this.saveButton = (Button) target;
                    this.saveButton.Click += new RoutedEventHandler(this.SaveButton_Click);
                    return;

                case 0x15:
                    this.cancelButton = (Button) target;
                    return;

                case 0x16:
                    this.deleteButton = (Button) target;
                    this.deleteButton.Click += new RoutedEventHandler(this.DeleteButton_Click);
                    return;

                case 0x17:
                    this.infoLabel1 = (Label) target;
                    return;

                case 0x18:
                    this.infoLabel2 = (Label) target;
                    return;
            }
            this.contentLoaded = true;
        }
    }
}
