/*
 * Sends a plain email from the company account through an SMTP server chosen by the sender's
 * domain. On every call, SendEmail reloads the company email settings and the domain list into
 * static state. DomainSelection copies the matching domain's host, port and SSL flag into static
 * fields, and SendEmail then builds the SmtpClient from them. All of this state is static and
 * shared by every caller.
 */
using System;
using System.Linq;
using System.Net.Mail;
using System.Windows;
using System.Windows.Controls;
using System.Text.RegularExpressions;
using log4net;

 internal static class SmtpMailer
    {
        private static readonly ILog _log = LogManager.GetLogger(ResourceStrings.rd(2130900044));
        private static CalendarService.DTO.DomainInfoDTO[] _domainInfos;
        public static CalendarService.DTO.CompanyEmailDTO CompanyEmailDTO { get; set; }
        /// <summary>
        /// These fields are set by DomainSelection. SmtpHost is reset to null before each search,
        /// so a null host afterwards means no domain matched.
        /// </summary>
        public static string CurrentDomain;
        public static string SmtpHost;
        public static long SmtpPort;
        public static bool UseSsl;
        public static CalendarService.DTO.DomainInfoDTO[] GetDomainInfos()
        {
            return _domainInfos;
        }
        public static void SetDomainInfos(CalendarService.DTO.DomainInfoDTO[] domainInfos)
        {
            _domainInfos = domainInfos;
        }
        /// <summary>
        /// displayBody becomes the subject and pwdBody the body. With no company email settings the
        /// method returns without sending or throwing. With no sender address, or no SMTP entry for
        /// its domain, it throws an Exception with an empty message, and send failures reach the
        /// caller.
        /// </summary>
        public static void SendEmail(string toEmail, string displayBody, string pwdBody)
        {
            _log.Info(ResourceStrings.rd(2130900063));
            CompanyEmailDTO = EmailSettingsService.GetCompanyEmail();
            SetDomainInfos(EmailSettingsService.GetDomainTypes());
            if (CompanyEmailDTO != null)
            {
                if (CompanyEmailDTO.EmailId != null)
                {
                    DomainSelection(CompanyEmailDTO.EmailId);
                    if (SmtpHost != null)
                    {
                        MailAddress from = new MailAddress(CompanyEmailDTO.EmailId, CompanyEmailDTO.EmailId);
                        try
                        {
                            var Smtp_Server = new SmtpClient();
                            MailMessage messageObj;
                            Smtp_Server.Host = SmtpHost;
                            Smtp_Server.Port = (int)SmtpPort;
                            Smtp_Server.EnableSsl = UseSsl;
                            Smtp_Server.DeliveryMethod = SmtpDeliveryMethod.Network;
                            // UseDefaultCredentials must be set before Credentials, because
                            // setting it to false clears Credentials. The stored password is
                            // decrypted only at this point.
                            Smtp_Server.UseDefaultCredentials = false;
                            Smtp_Server.Credentials = new System.Net.NetworkCredential(CompanyEmailDTO.EmailId, CryptoHelper.DecryptTripleDes(CompanyEmailDTO.EmailPassword));
                            messageObj = new MailMessage();
                            messageObj.From = from;
                            messageObj.To.Add(toEmail);
                            messageObj.Subject = displayBody;
                            messageObj.Body = pwdBody;
                            Smtp_Server.Send(messageObj);
                        }
                        catch (Exception e)
                        {
                            throw e;
                        }
                    }
                    else
                    {
                        throw new Exception(string.Empty);
                    }
                }
                else
                {
                    throw new Exception(string.Empty);
                }
            }
            _log.Info(ResourceStrings.rd(2130899968));
        }
        /// <summary>
        /// Takes everything after the first separator found by IndexOf as the domain. Without a
        /// separator IndexOf returns -1, so the whole address is used. The first entry whose
        /// EmailDomain matches case-insensitively wins, and a null domain list makes the foreach
        /// throw.
        /// </summary>
        private static void DomainSelection(string email)
        {
            _log.Info(ResourceStrings.rd(2130843893));

            int index = email.IndexOf(ResourceStrings.rd(2130843868));           
            string domain = email.Substring(index + 1);           
            SmtpHost = null;
            foreach (CalendarService.DTO.DomainInfoDTO domainInfo in GetDomainInfos())
            {
                if (string.Compare(domainInfo.EmailDomain, domain, true) == 0)
                {
                    CurrentDomain = domain;
                    SmtpHost = domainInfo.SMTPServer;
                    SmtpPort = domainInfo.SMTPPort;
                    UseSsl = domainInfo.SSL;
                    return;
                }
            }
            _log.Info(ResourceStrings.rd(2130843812));
        }
        /// <summary>
        /// Tests the address against a fixed pattern with Regex.IsMatch; a null address throws
        /// ArgumentNullException.
        /// </summary>
        public static bool IsValidEmail(string mailid)
        {
            _log.Info(ResourceStrings.rd(2130900192));
            string pattern;
            pattern = ResourceStrings.rd(2130900171);
            if (Regex.IsMatch(mailid, pattern))
            {
                return true;
            }
            return false;
        }
   
    }
