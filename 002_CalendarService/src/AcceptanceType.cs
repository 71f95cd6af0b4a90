/*
 * Lookup record referenced by AppointmentAssignment: an id, an internal name, English, French and
 * Spanish display names, and default and active flags.
 */
namespace CalendarService
{
    public class AcceptanceType
    {
        public long AcceptanceTypeId { get; set; }
        public string AcceptanceName { get; set; }
        public string DisplayName_EN { get; set; }
        public string DisplayName_FR { get; set; }
        public string DisplayName_ES { get; set; }
        public bool IsDefault { get; set; }
        public bool IsActive { get; set; }
    }
}
