/*
 * User role record: id, role name, English, French and Spanish display names, a numeric Level and
 * a default flag.
 */
namespace CalendarService {
  public class UserRole {
    public long UserRoleId { get; set; }
    public string RoleName { get; set; }
    public string DisplayName_EN { get; set; }
    public string DisplayName_FR { get; set; }
    public string DisplayName_ES { get; set; }
    public long Level { get; set; }
    public bool IsDefault { get; set; }
  }
}
