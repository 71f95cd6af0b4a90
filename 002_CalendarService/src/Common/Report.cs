/*
 * Builds the list of reports the application offers and supplies the XML column layout for each
 * one. A ReportListProvider starts from eight fixed reports. When it is constructed, it reads
 * TransactionSettings and TransactionCategory records through PersistenceManager to decide whether
 * to add the agent commission report and the two internal tax reports. ReportList hands that list
 * out as an array. The static getReportSchemaXML maps a PredefinedReport value to a ReportSchema
 * document whose columns carry an identifier, a data Binding, fractional widths and optional
 * grouping and alignment. Report simply holds a name, an enum id and a ReportType.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CalendarService.Common
{
    /// <summary>
    /// Pairs a name with its PredefinedReport id and ReportType; in the list below, each name is
    /// the same text as its enum member.
    /// </summary>
    public class Report
    {
        public string Name
        {
            get;
            set;
        }
        public PredefinedReport ReportId
        {
            get;
            set;
        }
        public ReportType ReportType
        {
            get;
            set;
        }
        /// <summary>
        /// Leaves Name null and both enum properties at their default values, for callers that set
        /// the properties afterwards.
        /// </summary>
        public Report()
            : base()
        {
        }
        public Report(string name, PredefinedReport reportId, ReportType type)
        {
            Name = name;
            ReportId = reportId;
            this.ReportType = type;
        }

    }

    public class ReportListProvider
    {
        /// <summary>
        /// These base reports are offered by every provider, in this order, and all use
        /// ReportType.HirarchicalList. The constructor appends the optional reports after them, so
        /// these eight entries always come first.
        /// </summary>
        List<Report> availableReports = new List<Report> { 
                        new Report("IncomeExpenseReport",PredefinedReport.IncomeExpenseReport,ReportType.HirarchicalList),
                        new Report("IncomeByCategoryReport",PredefinedReport.IncomeByCategoryReport,ReportType.HirarchicalList),
                        new Report("ExpenseByCategoryReport",PredefinedReport.ExpenseByCategoryReport,ReportType.HirarchicalList),
                        new Report("TransactionByContactReport",PredefinedReport.TransactionByContactReport,ReportType.HirarchicalList),
                        new Report("PaymentDueReport",PredefinedReport.PaymentDueReport,ReportType.HirarchicalList),
                        new Report("TaxDetailReport",PredefinedReport.TaxDetailReport,ReportType.HirarchicalList),
                        new Report("ItemInventoryReport",PredefinedReport.ItemInventoryReport,ReportType.HirarchicalList),
                        new Report("BankBalanceReport",PredefinedReport.BankBalanceReport,ReportType.HirarchicalList),
                    };
        /// <summary>
        /// Each new provider queries persistence again, so its list reflects the settings and
        /// categories at construction time; picking up later changes needs a new instance.
        /// </summary>
        public ReportListProvider()
        {
            // Only the first TransactionSettings record is read, so at least one must exist; an
            // empty result makes the indexer throw.
            IList<TransactionSettings> tSettingsResult = PersistenceManager.getInstance().RetrieveAll<TransactionSettings>(null, true);      
            // The agent commission report is added when agent info is included on either expense
            // or income transactions; one flag is enough.
            if (tSettingsResult[0].IncludeAgentInfoExpense || tSettingsResult[0].IncludeAgentInfoIncome)
            {
                availableReports.Add(new Report("AgentCommissionReport", PredefinedReport.AgentCommissionReport, ReportType.HirarchicalList)); 
            }
            // Counts active categories that have an internal tax code, but only whether the count
            // is above zero matters. Three such categories or one both add the two internal tax
            // reports exactly once. Inactive categories are ignored even if they have a code.
            int internalTaxCodeAvailable = 0;
            IList<TransactionCategory> trCategories = PersistenceManager.getInstance().RetrieveAll<TransactionCategory>(null, true);
            foreach (TransactionCategory cat in trCategories)
            {
                if (cat.IsActive && cat.InternalTaxCode != null)
                {
                    internalTaxCodeAvailable++;
                }
            }
            if (internalTaxCodeAvailable > 0)
            {
                availableReports.Add(new Report("InternalTaxSalesReport", PredefinedReport.InternalTaxSalesReport, ReportType.HirarchicalList));
                availableReports.Add(new Report("InternalTaxPurchaseReport", PredefinedReport.InternalTaxPurchaseReport, ReportType.HirarchicalList));
            }                       
        }
        /// <summary>
        /// ToArray builds a new array on every read, so callers can't add or remove entries in the
        /// provider's list, though the Report objects are the same instances.
        /// </summary>
        public Report[] ReportList
        {
            get
            {
                return availableReports.ToArray();
            }
        }
        /// <summary>
        /// Returns the column layout for one report as an XML string; a report id without a case
        /// here yields an empty string because nothing is appended. Width values are fractions; for
        /// example, the payment due layout gives 0.10 + 0.10 + 0.25 + 0.25 + 0.10 + 0.10 + 0.10 =
        /// 1.00. PrintedWidth, where present, is a second width set alongside Width.
        /// </summary>
        internal static string getReportSchemaXML(PredefinedReport reportId)
        {
            StringBuilder sb= new StringBuilder();
            switch (reportId)
            {
                // This is the only layout here with two group-by columns, Type and Category; its
                // DueAmount column binds to a field named Due.
                case PredefinedReport.PaymentDueReport:
                    sb.Append("<ReportSchema><Columns>");
                    sb.Append("<Column identifier=\"Type\" Binding=\"Type\" IsGroupByColumn=\"True\" Width=\"0.10\"/>");
                    sb.Append("<Column identifier=\"Category\" Binding=\"Category\" IsGroupByColumn=\"True\" Width=\"0.10\"/>");
                    sb.Append("<Column identifier=\"Contact\" Binding=\"Contact\" Width=\"0.25\"/>");
                    sb.Append("<Column identifier=\"Phone\" Binding=\"Phone\" Width=\"0.25\"/>");
                    sb.Append("<Column identifier=\"DueDate\" Binding=\"DueDate\" Width=\"0.10\"/>");
                    sb.Append("<Column identifier=\"Total\" Binding=\"Total\" Align=\"Right\" Width=\"0.10\"/>");
                    sb.Append("<Column identifier=\"DueAmount\" Binding=\"Due\" Align=\"Right\" Width=\"0.10\"/>");
                    sb.Append("</Columns></ReportSchema>");
                    break;
                // Identifier and Binding need not match: No binds ReceiptNo and Additional Charges
                // binds AdditionalCharges.
                case PredefinedReport.IncomeExpenseReport:
                    sb.Append("<ReportSchema><Columns>" 
                        + "<Column identifier=\"Type\" Binding=\"Type\" IsGroupByColumn=\"True\" Width=\"0.10\" PrintedWidth=\"0.10\"/>"
                        + "<Column identifier=\"Category\" Binding=\"Category\" Width=\"0.10\" PrintedWidth=\"0.10\"/>"
                        + "<Column identifier=\"Contact\" Binding=\"Contact\" Width=\"0.15\" PrintedWidth=\"0.10\"/>"
                        + "<Column identifier=\"Date\" Binding=\"Date\" Width=\"0.10\" PrintedWidth=\"0.10\"/>"
                        + "<Column identifier=\"No\" Binding=\"ReceiptNo\" Width=\"0.05\" PrintedWidth=\"0.06\"/>"
                        + "<Column identifier=\"Amount\" Binding=\"Amount\" Align=\"Right\" Width=\"0.10\" PrintedWidth=\"0.12\"/>"
                        + "<Column identifier=\"Tax\" Binding=\"Tax\" Align=\"Right\" Width=\"0.10\" PrintedWidth=\"0.12\"/>"
                        + "<Column identifier=\"Additional Charges\" Binding=\"AdditionalCharges\" Align=\"Right\" Width=\"0.08\" PrintedWidth=\"0.10\"/>"
                        + "<Column identifier=\"Additional Tax\" Binding=\"AdditionalTax\" Align=\"Right\" Width=\"0.08\" PrintedWidth=\"0.10\"/>"
                        + "<Column identifier=\"Total\" Binding=\"Total\" Align=\"Right\" Width=\"0.12\" PrintedWidth=\"0.12\"/>"
                        + "</Columns></ReportSchema>");
                    break;
                // Income and expense by category share one layout grouped by Category, so a change
                // here affects both reports. Widths 0.10 + 0.12 + 0.10 + 0.10 + 0.12 + 0.10 + 0.12
                // + 0.12 + 0.12 total 1.00, and so do the printed widths.
                case PredefinedReport.IncomeByCategoryReport:
                case PredefinedReport.ExpenseByCategoryReport:
                    sb.Append("<ReportSchema><Columns>"
                        + "<Column identifier=\"Category\" Binding=\"Category\" IsGroupByColumn=\"True\" Width=\"0.10\" PrintedWidth=\"0.10\"/>"
                        + "<Column identifier=\"Contact\" Binding=\"Contact\" Width=\"0.12\" PrintedWidth=\"0.10\"/>"
                        + "<Column identifier=\"Date\" Binding=\"Date\" Width=\"0.10\" PrintedWidth=\"0.10\"/>"
                        + "<Column identifier=\"No\" Binding=\"ReceiptNo\" Width=\"0.10\" PrintedWidth=\"0.08\"/>"
                        + "<Column identifier=\"Amount\" Binding=\"Amount\" Align=\"Right\" Width=\"0.12\" PrintedWidth=\"0.12\"/>"
                        + "<Column identifier=\"Tax\" Binding=\"Tax\" Align=\"Right\" Width=\"0.10\" PrintedWidth=\"0.12\"/>"
                        + "<Column identifier=\"Additional Charges\" Binding=\"AdditionalCharges\" Align=\"Right\" Width=\"0.12\" PrintedWidth=\"0.12\"/>"
                        + "<Column identifier=\"Additional Tax\" Binding=\"AdditionalTax\" Align=\"Right\" Width=\"0.12\" PrintedWidth=\"0.12\"/>"
                        + "<Column identifier=\"Total\" Binding=\"Total\" Align=\"Right\" Width=\"0.12\" PrintedWidth=\"0.14\"/>"
                        + "</Columns></ReportSchema>");
                    break;
                // Grouped by Contact; here IsGroupByColumn comes after the width attributes, which
                // doesn't matter because XML attribute order carries no meaning.
                case PredefinedReport.TransactionByContactReport:
                    sb.Append("<ReportSchema><Columns>"
                        + "<Column identifier=\"Contact\" Binding=\"Contact\" Width=\"0.25\" PrintedWidth=\"0.25\" IsGroupByColumn=\"True\"/>"
                        + "<Column identifier=\"PhoneNo\" Binding=\"PhoneNo\" Width=\"0.15\" PrintedWidth=\"0.15\"/>"
                        + "<Column identifier=\"Type\" Binding=\"Type\" Width=\"0.10\" PrintedWidth=\"0.10\"/>"
                        + "<Column identifier=\"Category\" Binding=\"Category\" Width=\"0.15\" PrintedWidth=\"0.15\"/>"
                        + "<Column identifier=\"Date\" Binding=\"Date\" Width=\"0.10\" PrintedWidth=\"0.10\"/>"
                        + "<Column identifier=\"No\" Binding=\"ReceiptNo\" Width=\"0.10\" PrintedWidth=\"0.10\"/>"
                        + "<Column identifier=\"Total\" Binding=\"Total\" Align=\"Right\" Width=\"0.15\" PrintedWidth=\"0.12\"/>"
                        + "</Columns></ReportSchema>");
                    break;
                // Five columns grouped by Type, with widths 0.10 + 0.30 + 0.20 + 0.20 + 0.20 =
                // 1.00.
                case PredefinedReport.TaxDetailReport:
                    sb.Append("<ReportSchema><Columns>"
                        + "<Column identifier=\"Type\" Binding=\"Type\" IsGroupByColumn=\"True\" Width=\"0.10\"/>"
                        + "<Column identifier=\"CodeName\" Binding=\"CodeName\" Width=\"0.30\"/>"
                        + "<Column identifier=\"TaxRate\" Binding=\"TaxRate\" Width=\"0.20\" Align=\"Right\"/>"
                        + "<Column identifier=\"Amount\" Binding=\"Amount\" Width=\"0.20\" Align=\"Right\"/>"
                        + "<Column identifier=\"TotalTax\" Binding=\"TotalTax\" Width=\"0.20\" Align=\"Right\"/>"
                        + "</Columns></ReportSchema>");
                    break;
                // The constructor offers this report only when agent info is enabled, but this
                // layout is returned for the id regardless of settings.
                case PredefinedReport.AgentCommissionReport:
                    sb.Append("<ReportSchema><Columns>"
                        + "<Column identifier=\"Agent\" Binding=\"Agent\" IsGroupByColumn=\"True\" Width=\"0.20\"/>"
                        + "<Column identifier=\"Category\" Binding=\"Category\" Width=\"0.15\"/>"
                        + "<Column identifier=\"No\" Binding=\"ReceiptNo\" Width=\"0.15\"/>"
                        + "<Column identifier=\"Date\" Binding=\"Date\" Width=\"0.10\"/>"
                        + "<Column identifier=\"Amount\" Binding=\"Amount\" Width=\"0.10\" Align=\"Right\"/>"
                        + "<Column identifier=\"Commission\" Binding=\"Commission\" Width=\"0.10\" Align=\"Right\"/>"
                        + "<Column identifier=\"PaidCommission\" Binding=\"PaidCommission\" Width=\"0.10\" Align=\"Right\"/>"
                        + "<Column identifier=\"CommissionDue\" Binding=\"CommissionDue\" Width=\"0.10\" Align=\"Right\"/>"
                        + "</Columns></ReportSchema>");
                    break;
                // Item inventory is the only layout here with no IsGroupByColumn attribute on any
                // column.
                case PredefinedReport.ItemInventoryReport:
                    sb.Append("<ReportSchema><Columns>"
                        + "<Column identifier=\"Item\" Binding=\"Item\" Width=\"0.30\"/>"
                        + "<Column identifier=\"Description\" Binding=\"Description\" Width=\"0.40\"/>"
                        + "<Column identifier=\"CurrentStock\" Binding=\"CurrentStock\" Width=\"0.30\" Align=\"Right\"/>"
                        + "</Columns></ReportSchema>");
                    break;
                // Credit and debit amounts are separate right-aligned columns, with AccountNumber
                // as the group-by column.
                case PredefinedReport.BankBalanceReport:
                    sb.Append("<ReportSchema><Columns>"
                       + "<Column identifier=\"AccountNumber\" Binding=\"AccountNumber\" IsGroupByColumn=\"True\" Width=\"0.30\"/>"
                       + "<Column identifier=\"Bank\" Binding=\"Bank\" Width=\"0.20\"/>"
                       + "<Column identifier=\"TransactionDate\" Binding=\"TransactionDate\" Width=\"0.10\"/>"
                       + "<Column identifier=\"Remarks\" Binding=\"Remarks\" Width=\"0.20\"/>"
                       + "<Column identifier=\"CreditAmount\" Binding=\"CreditAmount\" Width=\"0.10\" Align=\"Right\"/>"
                       + "<Column identifier=\"DebitAmount\" Binding=\"DebitAmount\" Width=\"0.10\" Align=\"Right\"/>"
                       + "</Columns></ReportSchema>");
                    break;
                // Both internal tax layouts use TaxCode as the group-by column; the purchase
                // layout's Qty column binds to Quantity.
                case PredefinedReport.InternalTaxSalesReport:
                    sb.Append("<ReportSchema><Columns>"
                        + "<Column identifier=\"TaxCode\" Binding=\"TaxCode\" IsGroupByColumn=\"True\" Width=\"0.10\"/>"
                        + "<Column identifier=\"Date\" Binding=\"Date\" Width=\"0.10\"/>"
                        + "<Column identifier=\"From\" Binding=\"From\" Width=\"0.20\"/>"
                        + "<Column identifier=\"To\" Binding=\"To\" Width=\"0.20\"/>"
                        + "<Column identifier=\"Commodity\" Binding=\"Commodity\" Width=\"0.15\"/>"
                        + "<Column identifier=\"SalesAmount\" Binding=\"SalesAmount\" Width=\"0.15\" Align=\"Right\"/>"
                        + "<Column identifier=\"TaxAmount\" Binding=\"TaxAmount\" Width=\"0.10\" Align=\"Right\"/>"
                        + "</Columns></ReportSchema>");
                    break;
                case PredefinedReport.InternalTaxPurchaseReport:
                    sb.Append("<ReportSchema><Columns>"
                        + "<Column identifier=\"TaxCode\" Binding=\"TaxCode\" IsGroupByColumn=\"True\" Width=\"0.10\"/>"
                        + "<Column identifier=\"Date\" Binding=\"Date\" Width=\"0.10\"/>"
                        + "<Column identifier=\"Seller\" Binding=\"Seller\" Width=\"0.15\"/>"
                        + "<Column identifier=\"Commodity\" Binding=\"Commodity\" Width=\"0.15\"/>"
                        + "<Column identifier=\"Qty\" Binding=\"Quantity\" Width=\"0.10\" Align=\"Right\"/>"
                        + "<Column identifier=\"Unit\" Binding=\"Unit\" Width=\"0.10\" Align=\"Right\"/>"
                        + "<Column identifier=\"Amount\" Binding=\"Amount\" Width=\"0.15\" Align=\"Right\"/>"
                        + "<Column identifier=\"TaxAmount\" Binding=\"TaxAmount\" Width=\"0.15\" Align=\"Right\"/>"
                        + "</Columns></ReportSchema>");
                    break;
            }
            return sb.ToString();
        }
    }
}
