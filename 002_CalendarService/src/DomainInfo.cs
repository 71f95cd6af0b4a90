/*
 * Public persisted record of an email domain's outgoing mail settings: SMTP server, port and an
 * SSL flag.
 */
namespace CalendarService
{
    public class DomainInfo:DataEntity
    {
        public long DomainId { get; set; }
        
        public string EmailDomain{get; set;}

        public string  SMTPServer{get; set;}
        
        public long SMTPPort { get; set; }

        public bool IsSSL { get; set; }
    }
}
