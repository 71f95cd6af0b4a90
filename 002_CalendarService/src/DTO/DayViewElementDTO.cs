/*
 * Describes one entry shown in a day view, tagged by ElementType, with its display text,
 * completion and reminder state, start time and optional end time.
 */
using System;

namespace CalendarService.DTO
{
    public class DayViewElementDTO
    {        
        public DayViewElementType ElementType { get; set; }
        public long Id { get; set; }
        public string IdWithType { get; set; }
        public string Title { get; set; }
        public string Tooltip { get; set; }
        public bool Completed { get; set; }
        public DateTime DueDateStartTime { get; set; }
        /// <summary>
        /// Nullable, so an element can carry a start time with no end.
        /// </summary>
        public DateTime? DueDateEndTime { get; set; }
        public bool reminderPopUpDismissed { get; set; }
        public long UserId { get; set; }
        public AppointmentCategory AppointmentCategory { get; set; }
        public string AppointmentBkColour { get; set; }
    }
}
