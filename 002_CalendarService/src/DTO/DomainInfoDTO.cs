/*
 * Holds one domain's mail settings: email domain, SMTP server, port and SSL flag.
 */
namespace CalendarService.DTO
{
    public class DomainInfoDTO
    {
        public long DomainId { get; set; }
        public string EmailDomain { get; set; }
        public string SMTPServer { get; set; }
        public long SMTPPort { get; set; }
        public bool SSL { get; set; }
    }
}
