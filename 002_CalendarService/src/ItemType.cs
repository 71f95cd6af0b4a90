/*
 * Item type record: id, type name, English, French and Spanish display names, default and active
 * flags, and a linked TransactionType.
 */
namespace CalendarService {
  public class ItemType {
    public long ItemTypeId { get; set; }
    public string TypeName { get; set; }
    public string DisplayName_EN { get; set; }
    public string DisplayName_FR { get; set; }
    public string DisplayName_ES { get; set; }
    public bool IsDefault { get; set; }
    public bool IsActive { get; set; }
    public TransactionType TransactionType { get; set; }
  }
}
