/*
 * Declares the display shapes a report can take and the fixed set of predefined reports.
 */
namespace CalendarService.Common {

    public enum ReportType { HirarchicalList, List, Bar, PieChart, Line }

    /// <summary>
    /// These values are what the report service takes as reportId to pick a report.
    /// </summary>
    public enum PredefinedReport {
        IncomeExpenseReport,
        IncomeByCategoryReport,
        ExpenseByCategoryReport,
        TransactionByContactReport,
        PaymentDueReport,
        TaxDetailReport,
        AgentCommissionReport,
        ItemInventoryReport,
        BankBalanceReport,
        InternalTaxPurchaseReport,
        InternalTaxSalesReport
    }
}
