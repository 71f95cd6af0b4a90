/*
 * Holds the criteria a report query filters by: id lists for contacts, categories, accounts and
 * taxes, an optional date range, and internal creator and transaction type filters.
 */
using System;
using System.Collections.Generic;

namespace CalendarService.Filter
{
    public class ReportFilter
    {
        public List<Int64> ContactsFilter { get; set; }
        public List<Int64> CategoryFilter { get; set; }
        public List<Int64> AccountFilter { get; set; }
        public List<Int64> TaxFilter { get; set; }
        public DateTime? DateRangeStart { get; set; }
        public DateTime? DateRangeEnd { get; set; }
        public Boolean AccrualBasis { get; set; }
        internal User createdByFilter { get; set; }
        internal TransactionType typeFilter { get; set; }

        /// <summary>
        /// Default constructor sets the accrualBasis to true
        /// </summary>
        public ReportFilter()
        {
            // Accrual basis is on by default, while the id lists and dates start as null.
            AccrualBasis = true;
        }

    }
}
