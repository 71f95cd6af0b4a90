/*
 * Appointment type lookup: an id, an internal name, display names in three languages, active and
 * default flags, and a CanDelete flag.
 */
namespace CalendarService
{
    public class AppointmentType
    {
        public long AppointmentTypeId { get; set; }

        public string TypeName { get; set; }

        public string DisplayName_EN { get; set; }

        public string DisplayName_FR { get; set; }

        public string DisplayName_ES { get; set; }

        public bool IsActive { get; set; }

        public bool IsDefault { get; set; }

        public bool CanDelete { get; set; }
    }

}
