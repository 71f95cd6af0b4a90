/*
 * One payment recorded against a transaction, with its line number, method, amount, date and
 * reference.
 */
using System;

namespace CalendarService
{
    public class PaymentDetailDTO
    {
        public long Id { get; set; }
        public long Line_Number { get; set; }
        public PaymentMethod PaymentMethod { get; set; }
        public double Amount { get; set; }
        public DateTime PaymentDate { get; set; }
        public string ReferenceNo { get; set; }
    }
}
