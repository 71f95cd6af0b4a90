/*
 * Unit of measure record: id, unit text, and active and deletable flags.
 */
namespace CalendarService {
  public class UnitOfMeasure {
    public long UnitOfMeasureId { get; set; }
    public string Unit { get; set; }
    public bool IsActive { get; set; }
    public bool CanDelete { get; set; }
  }
}
