/*
 * Query options for appointments: an optional active-only flag, a status and an optional date
 * range, plus internal fields that only this assembly can set.
 */
using System;
using System.Collections.Generic;

namespace CalendarService.Filter
{
    public class AppointmentFilter
    {
        /// <summary>
        /// Nullable, so an unset option is distinct from false.
        /// </summary>
        private bool? showOnlyActive;
        public bool? ShowOnlyActive
        {
            get { return showOnlyActive; }
            set { showOnlyActive = value; }
        }

        public TaskStatus StatusFilter { get; set; }
        public DateTime? DateRangeStart { get; set; }
        public DateTime? DateRangeEnd { get; set; }

        /// <summary>
        /// Internal, so external callers cannot set the user restriction; only code in this
        /// assembly can.
        /// </summary>
        internal User userFilter { get; set; }

        //For returning only the entities required, not all the graph underneath
        internal IList<object> IdList { get; set; }
    }
}
