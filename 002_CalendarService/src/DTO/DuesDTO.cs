/*
 * Describes one outstanding amount for a customer, with its transaction type, due date, completion
 * flag, contact phone and email, source type, reference number and last-modification audit fields.
 */
using System;

namespace CalendarService.DTO
{
    public class DuesDTO
    {
        public long Id { get; set; }
        public string CustomerName { get; set; }
        public string ContactName { get; set; }
        public TransactionType TransactionType { get; set; }
        public double DueAmount { get; set; }
        public DateTime DueDateTime { get; set; }
        public bool Completed { get; set; }
        public string ContactPhoneNumber { get; set; }
        public string ContactEmailId { get; set; }
        public DuesSourceType DuesSourceType { get; set; }
        public string ReferenceNo { get; set; }
        public UserRefDTO LastModifiedBy { get; set; }
        public DateTime LastModifiedOn { get; set; }
    }
}
