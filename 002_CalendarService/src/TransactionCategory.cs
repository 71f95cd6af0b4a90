/*
 * Transaction category record tied to a TransactionType, with a name, English, French and Spanish
 * display names, active, default, balance-sheet and deletable flags, an internal TaxCode with an
 * InternalTaxOnGrandTotal flag, and an integer due-date grace period.
 */
namespace CalendarService {
  public class TransactionCategory {
    public long TransactionCategoryId { get; set; }
    public string CategoryName { get; set; }
    public string DisplayName_EN { get; set; }
    public string DisplayName_FR { get; set; }
    public string DisplayName_ES { get; set; }
    public bool IsActive { get; set; }
    public TransactionType TransactionType { get; set; }
    public bool IsDefault { get; set; }
    public bool IsBalanceSheetRelevant { get; set; }
    public TaxCode InternalTaxCode { get; set; }
    public bool InternalTaxOnGrandTotal { get; set; }
    public int DueDateGracePeriod { get; set; }
    public bool CanDelete { get; set; }

  }
}
