/*
 * Edits the company's sending email account. The constructor loads the saved address and encrypted
 * password plus a list of known mail domains, then fills the SMTP server, port and SSL fields from
 * the domain entry matching the address. That lookup reruns whenever the address box loses focus,
 * and it records the matched entry's id in domainId, or 0 when none matches. Saving writes the
 * address with a freshly encrypted password, then writes a domain record built from the on-screen
 * SMTP fields under the recorded id.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using log4net;

namespace App
{
    /// <summary>
    /// Interaction logic for EmailAccountWindow.xaml
    /// </summary>
    public sealed partial class EmailAccountWindow : DialogWindowBase
    {
        private static readonly ILog logger = LogManager.GetLogger(ResourceStrings.GetString(2130843876));
        /// <summary>
        /// Id of the domain entry matched by the last lookup; 0 means no match. It is sent with the
        /// saved domain record.
        /// </summary>
        private long domainId = 0L;
        public CalendarService.DTO.CompanyEmailDTO CompanyEmailDTO { get; set; }
        private CalendarService.DTO.DomainInfoDTO[] DomainInfoDTOs;
        public CalendarService.DTO.DomainInfoDTO[] GetDomains()
        {
            return this.DomainInfoDTOs;
        }
        public void SetDomains(CalendarService.DTO.DomainInfoDTO[] value)
        {
            this.DomainInfoDTOs = value;
        }
        
        public EmailAccountWindow(Window owner)
        {
            EmailAccountWindow.logger.Info(ResourceStrings.GetString(2130843681));
            this.Owner = owner;
            this.InitializeComponent();
            this.CompanyEmailDTO = EmailSettingsService.GetCompanyEmail();
            // Domains must be loaded before the lookup below, which reads them through GetDomains.
            SetDomains(EmailSettingsService.GetDomainTypes());
            if (CompanyEmailDTO != null)
            {
                if (!string.IsNullOrWhiteSpace(CompanyEmailDTO.EmailId))
                {
                    EmailIdBox.Text = CompanyEmailDTO.EmailId;
                    setGlbEmailDetails(CompanyEmailDTO.EmailId);
                }
                if (!string.IsNullOrWhiteSpace(CompanyEmailDTO.EmailPassword))
                {
                    PasswordInput.Password = CryptoHelper.DecryptTripleDes(CompanyEmailDTO.EmailPassword);
                }
            }
            EmailAccountWindow.logger.Info(ResourceStrings.GetString(2130843651));
        }
        private void setGlbEmailDetails(string email)
        {
            logger.Info(ResourceStrings.GetString(2130843893));
            // Fields are cleared first, so an address whose domain is not in the list leaves them
            // blank.
            SmtpServerBox.Text = string.Empty;
            SmtpPortBox.Text = string.Empty;
            SslCheckBox.IsChecked = false;
            var domain = email.IndexOf(ResourceStrings.GetString(2130843868));
            // The domain is the text after the first character of the first separator match. With
            // no separator, IndexOf gives -1 and Substring(0) uses the whole address.
            var result = email.Substring(domain + 1);
            foreach (var domainInfoDTO in GetDomains())
            {
                // Domains match ignoring case, and the first match wins.
                if (String.Compare(domainInfoDTO.EmailDomain, result, true) == 0)
                {
                    SmtpServerBox.Text = domainInfoDTO.SMTPServer;
                    SmtpPortBox.Text = domainInfoDTO.SMTPPort.ToString();
                    SslCheckBox.IsChecked = domainInfoDTO.SSL;
                    domainId = domainInfoDTO.DomainId;
                    return;
                }
            }
            domainId = 0L;
            logger.Info(ResourceStrings.GetString(2130843812));
        }
        private void Title_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Close();
        }
        private void btn_save_Click(object sender, RoutedEventArgs e)
        {
            logger.Info(ResourceStrings.GetString(2130860998));
            // An empty address skips validation and is still saved.
            if (!string.IsNullOrWhiteSpace(EmailIdBox.Text))
            {
                if (!SmtpMailer.IsValidEmail(EmailIdBox.Text))
                {
                    MessageBox.Show(LocalizedStrings.GetText2130890766(), LocalizedStrings.GetText2130850827(), MessageBoxButton.OK, MessageBoxImage.Hand);
                    e.Handled = true;
                    return;
                }
            }
            CompanyEmailDTO.EmailId = EmailIdBox.Text;
            CompanyEmailDTO.EmailPassword = CryptoHelper.EncryptTripleDes(PasswordInput.Password);
            EmailSettingsService.SaveCompanyEmail(CompanyEmailDTO);
            var domainInfoDTO = new CalendarService.DTO.DomainInfoDTO();
            domainInfoDTO.SMTPServer = SmtpServerBox.Text;
            long SMTPPort;
            // A port that does not parse is saved as 0.
            Int64.TryParse(SmtpPortBox.Text, out SMTPPort);
            domainInfoDTO.SMTPPort = SMTPPort;
            domainInfoDTO.SSL = SslCheckBox.IsChecked.Value;
            // Edits to the SMTP fields are saved under the entry matched by the last lookup, or
            // with id 0 when nothing matched.
            domainInfoDTO.DomainId = domainId;
            var email = EmailIdBox.Text;
            // The domain text is derived exactly as in setGlbEmailDetails.
            var domain = email.IndexOf(ResourceStrings.GetString(2130843868));
            var result = email.Substring(domain + 1);
            domainInfoDTO.EmailDomain = result;
            EmailSettingsService.SaveDomainInfo(domainInfoDTO);
            logger.Info(ResourceStrings.GetString(2130860968));
            Close();
        }
        private void btn_Cancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
        private void txtFromEmailAdd_LostFocus(object sender, RoutedEventArgs e)
        {
            logger.Info(ResourceStrings.GetString(2130843786));
            setGlbEmailDetails(EmailIdBox.Text);
            logger.Info(ResourceStrings.GetString(2130844026));
        }
    }
}
