/*
 * Transaction query options: how deleted records are handled, a public contact reference, a date
 * range, and internal contact and user restrictions.
 */
using CalendarService.DTO;
using System;

namespace CalendarService.Filter
{
    public class TransactionFilter
    {
        private bool? includeDeleted;
        public bool? IncludeDeleted
        {
            get { return includeDeleted; }
            set { includeDeleted = value; }
        }

        public ContactRefDTO ContactRef { get; set; }
        public DateTime? DateRangeStart { get; set; }
        public DateTime? DateRangeEnd { get; set; }

        /// <summary>
        /// Internal counterpart to ContactRef; only this assembly can set it.
        /// </summary>
        internal Contact contactFilter { get; set; }
        internal User userFilter { get; set; }

        public bool showOnlyDeleted { get; set; }

        /// <summary>
        /// Sets showOnlyDeleted to false, which is already the bool default; IncludeDeleted stays
        /// null.
        /// </summary>
        public TransactionFilter()
        {
            this.showOnlyDeleted = false;
        }
    }
}
