/*
 * Transaction settings mostly kept in income and expense pairs: agent info inclusion,
 * additional-charges counts, round-off switches and due-date grace periods, plus the home Currency
 * and text for the document header, signatory, terms-and-conditions label and page footer.
 */
namespace CalendarService {
  public class TransactionSettings {
    public long TransactionSettingId { get; set; }
    public bool IncludeAgentInfoIncome { get; set; }
    public bool IncludeAgentInfoExpense { get; set; }
    public int AdditionalChargesCountIncome { get; set; }
    public int AdditionalChargesCountExpense { get; set; }
    public bool EnableRoundOffIncome { get; set; }
    public bool EnableRoundOffExpense { get; set; }
    public Currency HomeCurrency { get; set; }
    public string DocumentHeader { get; set; }
    public string SignatoryLabel { get; set; }
    public string TermsandconditionsLabel { get; set; }
    public string PageFooter { get; set; }
    public int DueDateGracePeriodIncome { get; set; }
    public int DueDateGracePeriodExpense { get; set; }
  }
}
