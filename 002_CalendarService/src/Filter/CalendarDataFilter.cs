/*
 * Holds the date range and user-filter switch for calendar queries, plus an internal id list that
 * only this assembly can set.
 */
using System;
using System.Collections.Generic;

namespace CalendarService.Filter
{
    public class CalendarDataFilter
    {
        public DateTime? DateRangeStart { get; set; }
        public DateTime? DateRangeEnd { get; set; }
        public bool applyUserFilter { get; set; }
        internal IList<object> IdList { get; set; }
    }
}
