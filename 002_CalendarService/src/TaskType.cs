/*
 * Task type record: id, name, English, French and Spanish display names, and active, default and
 * deletable flags.
 */
namespace CalendarService {
  public class TaskType {
    public long TypeId { get; set; }
    public string TypeName { get; set; }
    public string DisplayName_EN { get; set; }
    public string DisplayName_FR { get; set; }
    public string DisplayName_ES { get; set; }
    public bool IsActive { get; set; }
    public bool IsDefault { get; set; }
    public bool CanDelete { get; set; }
  }
}
