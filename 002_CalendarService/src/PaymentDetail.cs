/*
 * One numbered payment line: a PaymentMethod, an amount, a payment time stored as a long, and a
 * reference number.
 */
namespace CalendarService
{
    internal class PaymentDetail
    {
        internal long Id { get; set; }
        internal long Line_Number { get; set; }
        internal PaymentMethod PaymentMethod { get; set; }
        internal double Amount { get; set; }
        internal long PaymentDate { get; set; }
        internal string ReferenceNo { get; set; }
    }
}
