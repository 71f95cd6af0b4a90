/*
 * Persisted amount due: customer and contact names with the contact's phone and email, a
 * TransactionType and a DuesSourceType, the amount, a due time stored as a long, a completed flag
 * and a reference number.
 */
namespace CalendarService
{
    internal class Dues : DataEntity
    {
        internal string CustomerName { get; set; }
        internal string ContactName { get; set; }
        internal TransactionType TransactionType { get; set; }        
        internal double DueAmount { get; set; }
        internal long DueDateTime { get; set; }
        internal bool Completed { get; set; }
        internal string ContactPhoneNumber { get; set; }
        internal string ContactEmailId { get; set; }
        internal DuesSourceType DuesSourceType { get; set; }
        internal string ReferenceNo { get; set; }
    }
}
