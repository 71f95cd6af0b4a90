/*
 * Task query options: an include-deleted flag, a list of statuses and an optional date range, with
 * user and id restrictions kept internal.
 */
using System;
using System.Collections.Generic;

namespace CalendarService.Filter
{
    public class TaskFilter
    {
        private bool? includeDeleted;
        public bool? IncludeDeleted
        {
            get { return includeDeleted; }
            set { includeDeleted = value; }
        }

        /// <summary>
        /// A list, so several statuses can be requested at once; it stays null unless assigned.
        /// </summary>
        public IList<TaskStatus> StatusFilter { get; set; }
        public DateTime? DateRangeStart { get; set; }
        public DateTime? DateRangeEnd { get; set; }

        internal User userFilter { get; set; }

        //For returning only the entities required, not all the graph underneath
        internal IList<object> IdList { get; set; }
    }
}
