/*
 * Priority lookup for appointments: an id, an internal name, English, French and Spanish display
 * names, a numeric level, and active and default flags.
 */
namespace CalendarService
{
    public class AppointmentPriority
    {
        public long AppointmentPriorityId { get; set; }
        public string PriorityName { get; set; }
        public string DisplayName_EN { get; set; }
        public string DisplayName_FR { get; set; }
        public string DisplayName_ES { get; set; }
        public bool IsActive { get; set; }
        public long Level { get; set; }
        public bool IsDefault { get; set; }
    }
}
