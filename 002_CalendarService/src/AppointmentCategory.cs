/*
 * Appointment category record: id, category name, English, French and Spanish display names, a
 * colour held as a string, and active, default and deletable flags.
 */
namespace CalendarService {
  public class AppointmentCategory {
    public long AppointmentCategoryId { get; set; }
    public string CategoryName { get; set; }
    public string DisplayName_EN { get; set; }
    public string DisplayName_FR { get; set; }
    public string DisplayName_ES { get; set; }
    public string AppointmentColour { get; set; }
    public bool IsActive { get; set; }
    public bool IsDefault { get; set; }
    public bool CanDelete { get; set; }
  }
}
