/*
 * Password-change step of a wizard. Validate runs beforeSave, which succeeds without doing
 * anything when the current-password box is empty. Otherwise the new and confirmation entries must
 * match. It then asks UserService to change the current user's password, passing MD5 hashes of the
 * old and new values. Any exception from that call is reported and returns false.
 */
using log4net;
using System.Windows.Controls;
using CalendarService;

namespace App
{
    public sealed partial class PasswordChangeView : UserControl, IWizardStep
    {
        //log4net logger
        private static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        
        public PasswordChangeView()
        {
            this.InitializeComponent();
        }

        public bool beforeSave()
        {
            logger.Info("enter");
            if (!string.IsNullOrEmpty(currentPasswordBox.Password))
            {
                if (string.Compare(newPasswordBox.Password, confirmPasswordBox.Password) != 0)
                {
                    System.Windows.MessageBox.Show(LocalizedStrings.GetText2130846073(), LocalizedStrings.GetText2130850827(), System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                    return false;
                }

                try
                {
                    UserService.ChangeLoginPassword(CurrentSession.GetCurrentUser().Id, CryptoHelper.ComputeMd5Hash(currentPasswordBox.Password), CryptoHelper.ComputeMd5Hash(newPasswordBox.Password));
                }
                catch
                {
                    System.Windows.MessageBox.Show(LocalizedStrings.GetText2130845855(), LocalizedStrings.GetText2130850827(), System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                    return false;
                }
            }

            logger.Info("exit");
            return true;
        }

        private void setFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            this.currentPasswordBox.Focus();
        }

        /// <summary>
        /// Validation and saving are the same call, so a passing validation has already changed the
        /// password.
        /// </summary>
        public bool Validate() { return this.beforeSave(); }

        public string GetTitle()
        {
            return LocalizedStrings.Text2130856815;
        }
    }
}
