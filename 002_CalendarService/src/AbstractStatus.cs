/*
 * Base shape for status lookup records: an id, an internal name, display names in English, French
 * and Spanish, a numeric level, and default and active flags.
 */
namespace CalendarService
{
    public abstract class AbstractStatus
    {
        public long StatusId { get; set; }
        public string StatusName { get; set; }
        public string DisplayName_EN { get; set; }
        public string DisplayName_FR { get; set; }
        public string DisplayName_ES { get; set; }
        public long Level { get; set; }
        public bool IsDefault { get; set; }
        public bool IsActive { get; set; }
    }
}
