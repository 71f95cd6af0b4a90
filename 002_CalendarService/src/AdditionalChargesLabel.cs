/*
 * Record for an additional-charges label: id, English, French and Spanish display names, plus
 * active, default and deletable flags.
 */
namespace CalendarService {
  public class AdditionalChargesLabel {
    public long AdditionalChargesId { get; set; }
    public string DisplayName_EN { get; set; }
    public string DisplayName_FR { get; set; }
    public string DisplayName_ES { get; set; }
    public bool IsActive { get; set; }
    public bool IsDefault { get; set; }
    public bool CanDelete { get; set; }
  }
}
