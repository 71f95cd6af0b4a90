/*
 * Counts the entities of one type that fall on a date, for a month view.
 */
using System;

namespace CalendarService.DTO
{
    public class MonthViewSummary
    {
        public string EntityType { get; set; }
        public int Count { get; set; }

        /// <summary>
        /// Internal, so only this assembly sees the raw long; outside code sees DueDateTimeValue.
        /// </summary>
        internal long DueDateTime { get; set; }
        public DateTime DueDateTimeValue { get; set; }

        internal long TransactionType { get; set; }
    }
}
