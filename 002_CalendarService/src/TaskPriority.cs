/*
 * Task priority record: id, name, English, French and Spanish display names, active and default
 * flags, and a numeric Level held as Int64.
 */
using System;
using CalendarService.Locale;

namespace CalendarService {
  public class TaskPriority {
    public long TaskPriorityId { get; set; }
    public string PriorityName { get; set; }
    public string DisplayName_EN { get; set; }
    public string DisplayName_FR { get; set; }
    public string DisplayName_ES { get; set; }
    public bool IsActive { get; set; }
    public Int64 Level { get; set; }
    public bool IsDefault { get; set; }
  }
}
