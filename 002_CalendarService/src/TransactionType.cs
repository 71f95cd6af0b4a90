/*
 * Transaction type record: id, type name, English, French and Spanish display names, active and
 * default flags, and a TxnType string.
 */
namespace CalendarService {
  public class TransactionType {
    public long TransactionTypeId { get; set; }
    public string TypeName { get; set; }
    public string DisplayName_EN { get; set; }
    public string DisplayName_FR { get; set; }
    public string DisplayName_ES { get; set; }
    public bool IsActive { get; set; }
    public bool IsDefault { get; set; }
    public string TxnType { get; set; }
  }
}
