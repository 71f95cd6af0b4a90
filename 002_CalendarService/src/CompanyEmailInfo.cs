/*
 * Persisted mailbox login for the company: an email id and its password.
 */
namespace CalendarService
{
    internal class CompanyEmailInfo : DataEntity
    {
        internal long CompanyEmailId { get; set; }
        internal string EmailId { get; set; }
        internal string EmailPassword { get; set; }
    }
}
