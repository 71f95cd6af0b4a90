/*
 * Contact type lookup: an id, an internal name, English, French and Spanish display names, and
 * default, active and CanDelete flags.
 */
namespace CalendarService
{
    public class ContactType
    {
        public long ContactTypeId { get; set; }
        public string TypeName { get; set; }
        public string DisplayName_EN { get; set; }
        public string DisplayName_FR { get; set; }
        public string DisplayName_ES { get; set; }
        public bool IsDefault { get; set; }
        public bool IsActive { get; set; }
        public bool CanDelete { get; set; }
    }
}
