using System.Windows;
namespace App {
    /// <summary>
    /// The start window: the main window opens once the service accepts the user name and
    /// password.
    /// </summary>
    public sealed partial class LoginWindow : Window {
        public LoginWindow() {
            this.InitializeComponent();
        }
        private void OnLoginClick(object sender, RoutedEventArgs e) {
            // The service compares MD5 hashes, as the user screens store passwords.
            if (CurrentSession.Login(this.userNameBox.Text, CryptoHelper.ComputeMd5Hash(this.passwordBox.Password)) == null) {
                MessageBox.Show(this, "The user name or the password is wrong.", this.Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            CurrentApp main = new CurrentApp();
            Application.Current.MainWindow = main;
            main.Show();
            this.Close();
        }
    }
}
