/*
 * Country record with an id, a name, English, French and Spanish display names, and a default
 * flag.
 */
namespace CalendarService {
  public class Country {
    public long CountryId { get; set; }
    public string CountryName { get; set; }
    public string DisplayName_EN { get; set; }
    public string DisplayName_FR { get; set; }
    public string DisplayName_ES { get; set; }
    public bool IsDefault { get; set; }
  }
}
