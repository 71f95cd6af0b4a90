/*
 * Currency record: id, currency name, main and sub unit names, and a default flag.
 */
namespace CalendarService {
  public class Currency {
    public long CurrencyId { get; set; }
    public string CurrencyName { get; set; }
    public string MainUnitName { get; set; }
    public string SubUnitName { get; set; }
    public bool IsDefault { get; set; }
  }
}
