/*
 * Builds the data for a fixed set of predefined reports and returns each one as an XML string of
 * the form <ReportData><Rows>…</Rows></ReportData>. GetReportData is the entry point: it may
 * narrow the caller's ReportFilter to the requesting user's own records, may set a
 * transaction-type filter, and then dispatches to one private builder per report. Most builders
 * get an NHibernate criterion from ReportFilterHelper, load sorted rows through PersistenceManager
 * and walk them once. While walking they keep running totals for the current group and write out
 * that group's row whenever its key changes, with one last flush after the loop. Amounts are
 * written with the "n2" format, dates are shifted by timeZoneDiff and written as dd-MMM-yyyy, and
 * free text is HTML-encoded before it goes into an attribute. Each builder, and GetReportSchema,
 * logs any exception and rethrows it as a FaultException<CalendarServiceFault>.
 */
using System;
using System.Net;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using NHibernate;
using NHibernate.Criterion;
using log4net;
using System.ServiceModel;
using CalendarService.DTO;
using CalendarService.Converters;
using CalendarService.ServiceFaults;
using CalendarService.Filter;
using CalendarService.ServiceImpl;
using CalendarService.Common;

namespace CalendarService
{
    /// <summary>
    /// Stateless apart from the shared static logger, so one instance can serve any number of
    /// calls. Every report method builds its XML from scratch for each call.
    /// </summary>
    public class ReportServiceImpl : IReportService
    {
        /// <summary>
        /// One static logger for the class. Each catch block logs the full exception here before
        /// turning it into a service fault.
        /// </summary>
        private static readonly ILog log =
               LogManager.GetLogger("ReportServiceImpl");

        /// <summary>
        /// Returns a new List filled from ReportListProvider.ReportList. The caller gets its own
        /// list, so adding or removing entries does not change the provider's collection.
        /// </summary>
        public IList<Report> GetReportList()
        {
            IList<Report> reportList = new List<Report>();
            // A fresh provider is created on every call, and its ReportList is read only once, by
            // the loop below.
            ReportListProvider reportList1 = new ReportListProvider();

            foreach (Report report in reportList1.ReportList)
            {
                reportList.Add(report);
            }

            return reportList;
        }

        /// <summary>
        /// Gets the schema XML for one predefined report from the static
        /// ReportListProvider.getReportSchemaXML. Any exception is logged and surfaced to the
        /// client as a FaultException with reason "Service Operation failed.".
        /// </summary>
        public string GetReportSchema(PredefinedReport reportId)
        {
            try
            {
                return ReportListProvider.getReportSchemaXML(reportId);
            }
            catch (Exception e)
            {
                log.Error("Exception", e);

                // The fault carries the operation name, a message, the code -1 and the caught
                // exception. That caught exception is the inner cause the client receives.
                CalendarServiceFault fault = new CalendarServiceFault("GetReportSchema", "DB Failure", -1, e);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }
        }   
        
        /// <summary>
        /// Dispatches on reportId and returns the selected report's XML. An unknown id returns an
        /// empty string. This method is not wrapped in a try block, so a failure in the user or
        /// type lookups below reaches the caller unconverted. It writes createdByFilter and, for
        /// some reports, typeFilter into the filter object it is given, so the caller sees those
        /// changes afterwards.
        /// </summary>
        public string GetReportData(PredefinedReport reportId, int langId, long timeZoneDiff, ReportFilter filter, long userId)
        {
             // Looks up the requesting user by Id. The restriction below applies only when exactly
             // one user matches. With no match, the filter is left as it is.
             IList<User> users = PersistenceManager.getInstance().RetrieveEquals<User>("Id", userId, null, true);

             // A user whose role Level is at or below Constants.NormalUserLevel is limited to
             // records they created: createdByFilter is set to that user. Higher-level users keep
             // whatever createdByFilter the caller sent.
             if (users != null && users.Count == 1 && users[0].UserRole.Level <= Constants.NormalUserLevel)
             {
                 filter.createdByFilter = users[0];
             }
       
            // Each case hands the same langId, timeZoneDiff and (possibly modified) filter to its
            // builder. The income/expense category reports and the internal tax reports differ
            // only in the TransactionType they put into filter.typeFilter first.
            switch (reportId)
            {
                case PredefinedReport.IncomeExpenseReport:
                    return GetIncomeExpenseData(langId, timeZoneDiff, filter);
                case PredefinedReport.PaymentDueReport:
                    return GetPaymentDue(langId, timeZoneDiff, filter);
                case PredefinedReport.IncomeByCategoryReport:
                    // The type is matched by name, ignoring case. typeFilter is set only when
                    // exactly one type matches. Otherwise the builder runs with whatever
                    // typeFilter the filter already carried.
                    IList<TransactionType> incomeType = PersistenceManager.getInstance().
                        RetrieveEqualsIgnoreCase<TransactionType>("TypeName", Constants.income);
                    if (incomeType != null && incomeType.Count == 1)
                    {
                        filter.typeFilter = incomeType[0];
                    }
                    // Income by category and expense by category share one builder. Only the
                    // typeFilter set just above tells them apart.
                    return GetDataCategoryFiltered(langId, timeZoneDiff, filter);
                case PredefinedReport.ExpenseByCategoryReport:
                    IList<TransactionType> expenseType = PersistenceManager.getInstance().
                        RetrieveEqualsIgnoreCase<TransactionType>("TypeName", Constants.expense);
                    if (expenseType != null && expenseType.Count == 1)
                    {
                        filter.typeFilter = expenseType[0];
                    }
                    return GetDataCategoryFiltered(langId, timeZoneDiff, filter);
                case PredefinedReport.TaxDetailReport:
                    return GetTaxDetailData(langId, timeZoneDiff, filter);
                case PredefinedReport.AgentCommissionReport:
                    return GetAgentCommissionData(langId, timeZoneDiff, filter);
                case PredefinedReport.ItemInventoryReport:
                    return GetItemStockReport(langId, timeZoneDiff, filter);
                case PredefinedReport.BankBalanceReport:
                    return GetBankBalanceReport(langId, timeZoneDiff, filter);
                // The sales report is restricted to the income type, and the purchase case below
                // to the expense type. The same exactly-one-match rule applies before the filter
                // is set.
                case PredefinedReport.InternalTaxSalesReport:
                    IList<TransactionType> income = PersistenceManager.getInstance().
                        RetrieveEqualsIgnoreCase<TransactionType>("TypeName", Constants.income);
                    if (income != null && income.Count == 1)
                    {
                        filter.typeFilter = income[0];
                    }
                    return GetInternalTaxSalesReport(langId, timeZoneDiff, filter);
                case PredefinedReport.InternalTaxPurchaseReport:
                    IList<TransactionType> expense = PersistenceManager.getInstance().
                        RetrieveEqualsIgnoreCase<TransactionType>("TypeName", Constants.expense);
                    if (expense != null && expense.Count == 1)
                    {
                        filter.typeFilter = expense[0];
                    }
                    return GetInternalTaxPurchaseReport(langId, timeZoneDiff, filter);
                case PredefinedReport.TransactionByContactReport:
                    return GetContactTransactionReport(langId, timeZoneDiff, filter);
                // Report ids with no case here return an empty string, not XML.
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Groups commission-bearing transactions by agent. Each agent row carries the agent's
        /// total amount, the commission earned, the commission paid and the commission due (earned
        /// minus paid). Nested in it is one child row per transaction with the same figures for
        /// that transaction.
        /// </summary>
        private string GetAgentCommissionData(int langId, long timeZoneDiff, ReportFilter filter)
        {
            StringBuilder agentData = new StringBuilder();
            try
            {
                // The criterion comes from getTxnWithAgentDateRangeCriteria. The query sorts by
                // Agent, and the grouping below relies on that sort to put each agent's
                // transactions next to each other.
                AbstractCriterion criterionValue = ReportFilterHelper.getTxnWithAgentDateRangeCriteria(filter);
                agentData.Append("<ReportData><Rows>");
                IList<Transaction> transactionList = PersistenceManager.getInstance().RetrieveAllMultipleSort<Transaction>(criterionValue, new string[] { 
                "Agent" }, new bool[] { true });

                // totalAmount and commissionAmount are per-transaction working values.
                // agentAmount, agentCommission and totalCommissionPaid are the running totals for
                // the current agent, and they are zeroed each time the agent changes.
                double totalAmount = 0;
                double agentAmount = 0;
                double commissionAmount = 0;
                double agentCommission = 0;
                double totalCommissionPaid = 0;
                StringBuilder commissionData = new StringBuilder();

                // currentAgent is null until the first transaction that passes the balance-sheet
                // check, so the first qualifying transaction starts the first group.
                Contact currentAgent = null;
                foreach (Transaction transValue in transactionList)
                {
                    // Transactions whose category is not balance-sheet relevant are skipped
                    // completely. They change no total and produce no row.
                    if (transValue.TransactionCategory.IsBalanceSheetRelevant)
                    {
                        if (currentAgent == null)
                        {
                            currentAgent = transValue.Agent;
                        }

                        //Handle grouping based on Agent
                        if (currentAgent != null && transValue.Agent.Id != currentAgent.Id)
                        {
                            // The agent changed: the previous agent's group row is written,
                            // wrapping the child rows gathered in commissionData. Then the totals
                            // and the buffer are reset for the new agent. Only the previous
                            // agent's figures are written here; the current transaction is added
                            // after the reset.
                            agentData.AppendFormat(
                                "<Row Agent=\"{0}\" Amount=\"{1}\" Commission=\"{2}\" PaidCommission=\"{3}\" CommissionDue=\"{4}\">{5}</Row>",
                                getAgentName(currentAgent),
                                agentAmount.ToString("n2"),
                                agentCommission.ToString("n2"),
                                totalCommissionPaid.ToString("n2"),
                                (agentCommission - totalCommissionPaid).ToString("n2"),
                                commissionData.ToString());

                            currentAgent = transValue.Agent;
                            agentAmount = 0;
                            commissionAmount = 0;
                            agentCommission = 0;
                            totalCommissionPaid = 0;
                            commissionData.Clear();
                        }

                        //Calculate total amount of a given txn
                        totalAmount = 0;
                        // commissionPaid stays 0 unless this transaction's commission is marked
                        // paid. Its child row then shows the whole commission as due.
                        double commissionPaid = 0;
                        commissionAmount = 0;

                        // The transaction total starts from each line item's TotalAmount as
                        // computed by LineItemConverter.convertToDetailDTO. The header charges,
                        // additional taxes and round-off are added after the loop.
                        foreach (LineItem lineItem in transValue.LineItems)
                        {
                            LineItemDTO lineItemValue = LineItemConverter.convertToDetailDTO(lineItem);
                            totalAmount += lineItemValue.TotalAmount;
                        }

                        //Add additional charges and taxes
                        totalAmount += transValue.AdditionalCharges1 + transValue.AdditionalCharges2 + transValue.AdditionalTaxes + transValue.RoundOff;

                        //Add to agent's commission
                        if (transValue.IsCommissionPercentage)
                        {
                            // Percentage commission is worked out on the full transaction total,
                            // charges included. For example, a total of 1,000 at
                            // CommissionPercentage 5 gives 1000 * 5 / 100 = 50.
                            commissionAmount = totalAmount * transValue.CommissionPercentage / 100;
                        }
                        else
                        {
                            // With a fixed commission, the stored CommissionAmount is used as it
                            // is, whatever the transaction total.
                            commissionAmount = transValue.CommissionAmount;
                        }

                        agentCommission += commissionAmount;

                        // Paid status is all-or-nothing for each transaction. Either the whole
                        // commission counts as paid or none of it does.
                        if (transValue.IsCommissionPaid)
                        {
                            totalCommissionPaid += commissionAmount;
                            commissionPaid = commissionAmount;
                        }

                        agentAmount += totalAmount;

                        // One child row per transaction. CommissionDue is the commission less the
                        // paid part, so it is either 0 or the full commission.
                        commissionData.AppendFormat(
                            "<Row Category=\"{0}\" ReceiptNo=\"{1}\" Date=\"{2}\" Amount=\"{3}\" Commission=\"{4}\" PaidCommission=\"{5}\" CommissionDue=\"{6}\"/>",
                            getDisplayName(transValue.TransactionCategory, langId),
                            transValue.ReceiptNo,
                            DateTimeHelper.getShortDate(transValue.TransactionDate + timeZoneDiff).ToString("dd-MMM-yyyy"),
                            totalAmount.ToString("n2"),
                            commissionAmount.ToString("n2"),
                            commissionPaid.ToString("n2"),
                            (commissionAmount - commissionPaid).ToString("n2"));
                    }
                }

                // After the loop, commissionData holds only the rows of the last agent seen,
                // because it is cleared at every agent change.
                string commissionDataString = commissionData.ToString();

                // Final flush for the last agent. It is written only if that agent actually
                // gathered child rows, so a list where every transaction was skipped produces an
                // empty <Rows/> body.
                if (transactionList.Count > 0 && currentAgent != null && !string.IsNullOrWhiteSpace(commissionDataString))
                {
                    agentData.AppendFormat(
                        "<Row Agent=\"{0}\" Amount=\"{1}\" Commission=\"{2}\" PaidCommission=\"{3}\" CommissionDue=\"{4}\">{5}</Row>",
                        getAgentName(currentAgent),
                        agentAmount.ToString("n2"),
                        agentCommission.ToString("n2"),
                        totalCommissionPaid.ToString("n2"),
                        (agentCommission - totalCommissionPaid).ToString("n2"),
                        commissionDataString);
                }

                // The closing tags are appended only on success. A failure goes to the catch block
                // and no partial XML is returned.
                agentData.Append("</Rows></ReportData>");
            }
            catch (Exception e)
            {
                // All failures, including ones in the criterion helper and the converters, are
                // reported the same way: log the exception, then throw a FaultException wrapping a
                // CalendarServiceFault.
                log.Error("Exception", e);

                CalendarServiceFault fault = new CalendarServiceFault("GetReportSchema", "DB Failure", -1, e);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }

            return agentData.ToString();
        }

        /// <summary>
        /// Lists outstanding amounts grouped first by TransactionType and then by
        /// TransactionCategory. Each transaction row shows its total and what is still due after
        /// its payments. Category and type rows carry the sums of those figures.
        /// </summary>
        private string GetPaymentDue(int langId, long timeZoneDiff, ReportFilter filter)
        {
            StringBuilder paymentDue = new StringBuilder();
            try
            {
                // The criterion comes from getDueDateCriteria. The sort keys (type, category, due
                // date) put every type's categories in contiguous runs, and the two-level grouping
                // below depends on that.
                AbstractCriterion criterionValue = ReportFilterHelper.getDueDateCriteria(filter);
                paymentDue.Append("<ReportData><Rows>");
                IList<Transaction> transactionList = PersistenceManager.getInstance().RetrieveAllMultipleSort<Transaction>(criterionValue, new string[] { 
                "TransactionType", "TransactionCategory", "DueDate" }, new bool[] { true, true, true });

                // totalTransaction and totalDue are the type-level sums. totalTransactionPaid and
                // totalTransactionDue are the category-level sums. paymentDetails buffers the
                // current category's transaction rows, and categoryData buffers the finished
                // category rows of the current type.
                double totalAmount = 0;
                double totalDue = 0;
                double totalTransaction = 0;
                double totalTransactionPaid = 0;
                double totalTransactionDue = 0;
                StringBuilder paymentDetails = new StringBuilder();
                StringBuilder categoryData = new StringBuilder();

                TransactionType currentReceiptType = null;
                TransactionCategory currentCategory = null;
                foreach (Transaction transValue in transactionList)
                {
                    if (transValue.TransactionCategory.IsBalanceSheetRelevant)
                    {
                        // Both group keys are set from the first qualifying transaction.
                        // Non-relevant transactions never start or change a group.
                        if (currentReceiptType == null)
                        {
                            currentReceiptType = transValue.TransactionType;
                        }

                        if (currentCategory == null)
                        {
                            currentCategory = transValue.TransactionCategory;
                        }

                        //Handle grouping based on TransactionType
                        if (transValue.TransactionType.TransactionTypeId != currentReceiptType.TransactionTypeId)
                        {
                            // A new type closes both levels at once. The current category's row is
                            // written first inside the type row, and categoryData (the earlier
                            // categories of this type) follows it, so the last category of a type
                            // appears before the earlier ones.
                            paymentDue.AppendFormat(
                                "<Row Type=\"{0}\" Total=\"{1}\" Due=\"{2}\"><Row Category=\"{3}\" Total=\"{4}\" Due=\"{5}\">{6}</Row>{7}</Row>",
                                getDisplayName(currentReceiptType, langId),
                                totalTransaction.ToString("n2"),
                                totalDue.ToString("n2"),
                                getDisplayName(currentCategory, langId),
                                totalTransactionPaid.ToString("n2"),
                                totalTransactionDue.ToString("n2"),
                                paymentDetails.ToString(),
                                categoryData.ToString());

                            // A type change resets both levels. The category-level else-branch is
                            // skipped for this transaction because the new category has just
                            // become current.
                            currentReceiptType = transValue.TransactionType;
                            currentCategory = transValue.TransactionCategory;
                            categoryData.Clear();
                            paymentDetails.Clear();
                            totalTransaction = 0;
                            totalDue = 0;
                            totalTransactionPaid = 0;
                            totalTransactionDue = 0;
                        }
                        //Handle grouping based on Category
                        else if (transValue.TransactionCategory.TransactionCategoryId != currentCategory.TransactionCategoryId)
                        {
                            // Same type, new category: the finished category row is added to
                            // categoryData, and only the category-level totals are reset. The
                            // type-level sums keep growing.
                            categoryData.AppendFormat(
                                "<Row Category=\"{0}\" Total=\"{1}\" Due=\"{2}\">{3}</Row>",
                                getDisplayName(currentCategory, langId),
                                totalTransactionPaid.ToString("n2"),
                                totalTransactionDue.ToString("n2"),
                                paymentDetails.ToString());

                            currentCategory = transValue.TransactionCategory;
                            paymentDetails.Clear();
                            totalTransactionDue = 0;
                            totalTransactionPaid = 0;
                        }


                        //Calculate total amount of a given txn
                        totalAmount = 0;
                        // Here the line-item part is Amount + Tax per item, taken from the
                        // converted DTO, instead of the DTO's TotalAmount.
                        double totalItemAmount = 0;

                        foreach (LineItem lineItem in transValue.LineItems)
                        {
                            LineItemDTO lineItemValue = LineItemConverter.convertToDetailDTO(lineItem);
                            totalItemAmount += lineItemValue.Amount + lineItemValue.Tax;
                        }

                        // Transaction total = items + AdditionalCharges1 + AdditionalCharges2 +
                        // AdditionalTaxes + RoundOff. For example, items of 100 with 18 tax,
                        // charges 10 and 5, additional taxes 2 and round-off -0.5 give 134.5.
                        totalAmount += totalItemAmount + transValue.AdditionalCharges1 + transValue.AdditionalCharges2 +
                            transValue.AdditionalTaxes + transValue.RoundOff;
                        // The same transaction total is added to the category-level sum, which is
                        // written as the category's Total, and to the type-level sum.
                        totalTransactionPaid += totalAmount;
                        totalTransaction += totalAmount;

                        //Calculate total paid
                        double totalPaymentDetail = 0;
                        // Every payment recorded on the transaction is subtracted, whatever its
                        // date. An empty PaymentDetails collection leaves the full total due.
                        foreach (PaymentDetail paymentDetail in transValue.PaymentDetails)
                        {
                            totalPaymentDetail += paymentDetail.Amount;
                        }

                        // Due = total - payments. With a total of 134.5 and payments of 100, the
                        // due is 34.5. Overpayment gives a negative due, which is added to both
                        // levels' sums as it is.
                        double totalDueTxn = totalAmount - totalPaymentDetail;
                        totalTransactionDue += totalDueTxn;
                        totalDue += totalDueTxn;


                        // One row per transaction. It includes the contact name and primary phone,
                        // both empty when the transaction has no contact, and the due date shifted
                        // by timeZoneDiff.
                        paymentDetails.AppendFormat(
                            "<Row Id=\"{0}\" Contact=\"{1}\" Phone=\"{2}\" DueDate=\"{3}\" Total=\"{4}\" Due=\"{5}\"/>",
                            transValue.Id,
                            getContactName(transValue.Contact),
                            getContactPhone(transValue.Contact),
                            DateTimeHelper.getShortDate(transValue.DueDate + timeZoneDiff).ToString("dd-MMM-yyyy"),
                            totalAmount.ToString("n2"),
                            totalDueTxn.ToString("n2"));
                    }
                }

                // A non-null currentReceiptType means at least one transaction qualified. The last
                // type and category are then flushed with the same layout as a type change.
                if (currentReceiptType != null)
                {
                    paymentDue.AppendFormat(
                        "<Row Type=\"{0}\" Total=\"{1}\" Due=\"{2}\"><Row Category=\"{3}\" Total=\"{4}\" Due=\"{5}\">{6}</Row>{7}</Row>",
                        getDisplayName(currentReceiptType, langId),
                        totalTransaction.ToString("n2"),
                        totalDue.ToString("n2"),
                        getDisplayName(currentCategory, langId),
                        totalTransactionPaid.ToString("n2"),
                        totalTransactionDue.ToString("n2"),
                        paymentDetails.ToString(),
                        categoryData.ToString());
                }

                // With no qualifying transaction, the result is just the empty
                // <ReportData><Rows></Rows></ReportData> wrapper.
                paymentDue.Append("</Rows></ReportData>");
            }
            catch(Exception e)
            {
                log.Error("Exception", e);

                CalendarServiceFault fault = new CalendarServiceFault("GetReportSchema", "DB Failure", -1, e);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }

            return paymentDue.ToString();
        }

        /// <summary>
        /// Income/expense listing grouped by TransactionType and then by TransactionCategory. Each
        /// transaction row breaks its total into taxable amount, item tax, additional charges and
        /// additional tax, and category and type rows sum each of those columns.
        /// </summary>
        private string GetIncomeExpenseData(int langId, long timeZoneDiff, ReportFilter filter)
        {
            StringBuilder incomeData = new StringBuilder();
            try
            {
                // Uses the transaction date-range criterion. The sort flag for TransactionDate
                // differs from the other keys, so the date order inside a category can differ from
                // the order of the type and category keys.
                AbstractCriterion criterionValue = ReportFilterHelper.getTxnDateRangeCriteria(filter);
                incomeData.Append("<ReportData><Rows>");
                IList<Transaction> transactionList = PersistenceManager.getInstance().RetrieveAllMultipleSort<Transaction>(criterionValue, new string[] { 
                "TransactionType", "TransactionCategory", "TransactionDate", "ReceiptNo" }, new bool[] { true, true, false, true });

                // Variables without a suffix hold the current category's sums. Those ending in 2
                // hold the current type's sums. Each transaction is added to both sets, and the
                // category set is also reset when only the category changes.
                double txnTotalAmountValue = 0;
                double txnTotalTaxValue = 0;
                double txnTotalOtherChargesValue = 0;
                double txnTotalOtherTaxesValue = 0;
                double txnTotalTaxableAmountValue = 0;
                double txnTotalAmountValue2 = 0;
                double txnTotalTaxValue2 = 0;
                double txnTotalOtherChargesValue2 = 0;
                double txnTotalOtherTaxesValue2 = 0;
                double txnTotalTaxableAmountValue2 = 0;

                StringBuilder incomeDetails = new StringBuilder();
                StringBuilder categoryData = new StringBuilder();

                TransactionType currentReceiptType = null;
                TransactionCategory currentCategory = null;
                foreach (Transaction transValue in transactionList)
                {
                    if (transValue.TransactionCategory.IsBalanceSheetRelevant)
                    {
                        if (currentReceiptType == null)
                        {
                            currentReceiptType = transValue.TransactionType;
                        }

                        if (currentCategory == null)
                        {
                            currentCategory = transValue.TransactionCategory;
                        }

                        //Handle grouping based on TransactionType
                        if (transValue.TransactionType.TransactionTypeId != currentReceiptType.TransactionTypeId)
                        {
                            // Type change: writes the type row with its "2" totals, nesting the
                            // current category's row first and then the earlier category rows from
                            // categoryData. After that, both sets of totals and both buffers are
                            // reset.
                            incomeData.AppendFormat(
                                "<Row Type=\"{0}\" Amount=\"{1}\" Tax=\"{2}\" AdditionalCharges=\"{3}\" AdditionalTax=\"{4}\" Total=\"{5}\"><Row Category=\"{6}\" Amount=\"{7}\" Tax=\"{8}\" AdditionalCharges=\"{9}\" AdditionalTax=\"{10}\" Total=\"{11}\">{12}</Row>{13}</Row>",
                                getDisplayName(currentReceiptType, langId),
                                txnTotalTaxableAmountValue2.ToString("n2"),
                                txnTotalTaxValue2.ToString("n2"),
                                txnTotalOtherChargesValue2.ToString("n2"),
                                txnTotalOtherTaxesValue2.ToString("n2"),
                                txnTotalAmountValue2.ToString("n2"),
                                getDisplayName(currentCategory, langId),
                                txnTotalTaxableAmountValue.ToString("n2"),
                                txnTotalTaxValue.ToString("n2"),
                                txnTotalOtherChargesValue.ToString("n2"),
                                txnTotalOtherTaxesValue.ToString("n2"),
                                txnTotalAmountValue.ToString("n2"),
                                incomeDetails.ToString(),
                                categoryData.ToString());

                            currentReceiptType = transValue.TransactionType;
                            currentCategory = transValue.TransactionCategory;
                            categoryData.Clear();
                            incomeDetails.Clear();
                            txnTotalAmountValue2 = 0;
                            txnTotalAmountValue = 0;
                            txnTotalTaxableAmountValue2 = 0;
                            txnTotalTaxableAmountValue = 0;
                            txnTotalTaxValue = 0;
                            txnTotalOtherChargesValue = 0;
                            txnTotalTaxValue2 = 0;
                            txnTotalOtherChargesValue2 = 0;
                            txnTotalOtherTaxesValue = 0;
                            txnTotalOtherTaxesValue2 = 0;
                        }
                        //Handle grouping based on Category
                        else if (transValue.TransactionCategory.TransactionCategoryId != currentCategory.TransactionCategoryId)
                        {
                            // Category change within the same type: closes the finished category
                            // into categoryData and resets only the unsuffixed sums and the detail
                            // buffer.
                            categoryData.AppendFormat(
                                "<Row Category=\"{0}\" Amount=\"{1}\" Tax=\"{2}\" AdditionalCharges=\"{3}\" AdditionalTax=\"{4}\" Total=\"{5}\">{6}</Row>",
                                getDisplayName(currentCategory, langId),
                                txnTotalTaxableAmountValue.ToString("n2"),
                                txnTotalTaxValue.ToString("n2"),
                                txnTotalOtherChargesValue.ToString("n2"),
                                txnTotalOtherTaxesValue.ToString("n2"),
                                txnTotalAmountValue.ToString("n2"),
                                incomeDetails.ToString());

                            currentCategory = transValue.TransactionCategory;
                            incomeDetails.Clear();
                            txnTotalAmountValue = 0;
                            txnTotalTaxableAmountValue = 0;
                            txnTotalTaxValue = 0;
                            txnTotalOtherChargesValue = 0;
                            txnTotalOtherTaxesValue = 0;
                        }

                        //Calculate total amount of a given txn
                        double totalAmount = 0;
                        // taxableAmount sums the items' Amount and totalTax sums their Tax.
                        // Together with the header charges, taxes and round-off they make
                        // totalAmount.
                        double taxableAmount = 0;
                        double totalTax = 0;

                        foreach (LineItem lineItem in transValue.LineItems)
                        {
                            LineItemDTO lineItemValue = LineItemConverter.convertToDetailDTO(lineItem);
                            taxableAmount += lineItemValue.Amount;
                            totalTax += lineItemValue.Tax;
                        }

                        // For example, Amount 200, Tax 36, charges 20 + 0, additional taxes 4 and
                        // round-off 0 give a total of 260. RoundOff counts only in Total, never in
                        // the separate columns.
                        totalAmount += taxableAmount + totalTax + transValue.AdditionalCharges1 + transValue.AdditionalCharges2 +
                            transValue.AdditionalTaxes + transValue.RoundOff;
                        // The same figures go into the category-level and type-level sums.
                        // AdditionalCharges combines AdditionalCharges1 and AdditionalCharges2.
                        txnTotalAmountValue += totalAmount;
                        txnTotalAmountValue2 += totalAmount;
                        txnTotalTaxableAmountValue += taxableAmount;
                        txnTotalTaxableAmountValue2 += taxableAmount;
                        txnTotalTaxValue += totalTax;
                        txnTotalTaxValue2 += totalTax;
                        txnTotalOtherTaxesValue += transValue.AdditionalTaxes;
                        txnTotalOtherTaxesValue2 += transValue.AdditionalTaxes;
                        txnTotalOtherChargesValue += transValue.AdditionalCharges1 + transValue.AdditionalCharges2;
                        txnTotalOtherChargesValue2 += transValue.AdditionalCharges1 + transValue.AdditionalCharges2;

                        // Detail row for one transaction. The date is shifted by timeZoneDiff, and
                        // the contact name is HTML-encoded, or empty when there is no contact.
                        incomeDetails.AppendFormat(
                            "<Row Id=\"{0}\" Contact=\"{1}\" Date=\"{2}\" ReceiptNo=\"{3}\" ReferenceNo=\"{4}\" Amount=\"{5}\" Tax=\"{6}\" AdditionalCharges=\"{7}\" AdditionalTax=\"{8}\" Total=\"{9}\"/>",
                            transValue.Id,
                            getContactName(transValue.Contact),
                            DateTimeHelper.getShortDate(transValue.TransactionDate + timeZoneDiff).ToString("dd-MMM-yyyy"),
                            transValue.ReceiptNo,
                            transValue.ReferenceNo,
                            taxableAmount.ToString("n2"),
                            totalTax.ToString("n2"),
                            (transValue.AdditionalCharges1 + transValue.AdditionalCharges2).ToString("n2"),
                            transValue.AdditionalTaxes.ToString("n2"),
                            totalAmount.ToString("n2"));
                    }
                }

                // Final flush of the last type and its last category, written only if some
                // transaction passed the balance-sheet check.
                if (currentReceiptType != null)
                {
                    incomeData.AppendFormat(
                        "<Row Type=\"{0}\" Amount=\"{1}\" Tax=\"{2}\" AdditionalCharges=\"{3}\" AdditionalTax=\"{4}\" Total=\"{5}\"><Row Category=\"{6}\" Amount=\"{7}\" Tax=\"{8}\" AdditionalCharges=\"{9}\" AdditionalTax=\"{10}\" Total=\"{11}\">{12}</Row>{13}</Row>",
                        getDisplayName(currentReceiptType, langId),
                        txnTotalTaxableAmountValue2.ToString("n2"),
                        txnTotalTaxValue2.ToString("n2"),
                        txnTotalOtherChargesValue2.ToString("n2"),
                        txnTotalOtherTaxesValue2.ToString("n2"),
                        txnTotalAmountValue2.ToString("n2"),
                        getDisplayName(currentCategory, langId),
                        txnTotalTaxableAmountValue.ToString("n2"),
                        txnTotalTaxValue.ToString("n2"),
                        txnTotalOtherChargesValue.ToString("n2"),
                        txnTotalOtherTaxesValue.ToString("n2"),
                        txnTotalAmountValue.ToString("n2"),
                        incomeDetails.ToString(),
                        categoryData.ToString());
                }

                incomeData.Append("</Rows></ReportData>");
            } 
            catch (Exception e)
            {
                log.Error("Exception", e);

                CalendarServiceFault fault = new CalendarServiceFault("GetReportSchema", "DB Failure", -1, e);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }

            return incomeData.ToString();
        }

        /// <summary>
        /// Lists transactions grouped by contact. Each contact row holds the contact's name,
        /// primary phone and one child row per transaction. There is no balance-sheet check here,
        /// so every transaction the criterion returns is listed.
        /// </summary>
        private string GetContactTransactionReport(int langId, long timeZoneDiff, ReportFilter filter)
        {
            StringBuilder data = new StringBuilder();
            try
            {
                // getContactCriteria selects the transactions, and the sort puts Contact first so
                // that each contact's transactions are contiguous.
                AbstractCriterion criterionValue = ReportFilterHelper.getContactCriteria(filter);
                data.Append("<ReportData><Rows>");
                IList<Transaction> transactionList = PersistenceManager.getInstance().RetrieveAllMultipleSort<Transaction>(criterionValue, new string[] {
                "Contact", "TransactionType", "TransactionCategory", 
                "TransactionDate", "ReceiptNo" }, new bool[] { true, true, true, false, true });

                double txnTotalAmount = 0;

                StringBuilder txnDetails = new StringBuilder();

                Contact currentContact = null;

                // The first group is seeded from the first transaction's contact, which may be
                // null. Transactions without a contact then form a group of their own with empty
                // name and phone.
                if (transactionList.Count > 0)
                {
                    currentContact = transactionList[0].Contact;
                }

                foreach (Transaction transValue in transactionList)
                {
                    //Handle grouping based on Contact
                    if ((currentContact != null && transValue.Contact != null 
                        && transValue.Contact.Id != currentContact.Id) || (currentContact == null && transValue.Contact != null)
                        || (currentContact != null && transValue.Contact == null))
                    {
                        // A group is closed when the contact Id changes or when the contact
                        // switches between null and non-null. Two null contacts in a row stay in
                        // one group. The closed group's row wraps its buffered transaction rows.
                        data.AppendFormat(
                            "<Row Contact=\"{0}\" PhoneNo=\"{1}\">{2}</Row>",
                            getContactName(currentContact),
                            getContactPhone(currentContact),
                            txnDetails.ToString());
                        currentContact = transValue.Contact;
                        txnDetails.Clear();
                    }

                    //Calculate total amount
                    txnTotalAmount = 0;

                    // The transaction total uses each item's TotalAmount from the converter, plus
                    // the header charges, additional taxes and round-off added below.
                    foreach (LineItem lineItem in transValue.LineItems)
                    {
                        LineItemDTO lineItemValue = LineItemConverter.convertToDetailDTO(lineItem);
                        txnTotalAmount += lineItemValue.TotalAmount; ;
                    }

                    //Calculate total
                    txnTotalAmount += transValue.AdditionalCharges1 + transValue.AdditionalCharges2 +
                        transValue.AdditionalTaxes + transValue.RoundOff;

                    // Child row for one transaction, with its type and category names, the shifted
                    // date, the receipt number and the total.
                    txnDetails.AppendFormat(
                            "<Row Id=\"{0}\" Type=\"{1}\" Category=\"{2}\" Date=\"{3}\" ReceiptNo=\"{4}\" Total=\"{5}\"/>",
                            transValue.Id,
                            getDisplayName(transValue.TransactionType, langId),
                            getDisplayName(transValue.TransactionCategory, langId),
                            DateTimeHelper.getShortDate(transValue.TransactionDate + timeZoneDiff).ToString("dd-MMM-yyyy"),
                            transValue.ReceiptNo,
                            txnTotalAmount.ToString("n2"));
                }

                // Closes the last contact group. It is skipped only when the query returned
                // nothing.
                if (transactionList.Count > 0)
                {
                    data.AppendFormat(
                        "<Row Contact=\"{0}\" PhoneNo=\"{1}\">{2}</Row>",
                        getContactName(currentContact),
                        getContactPhone(currentContact),
                        txnDetails.ToString());
                }

                data.Append("</Rows></ReportData>");
            }
            catch (Exception e)
            {
                log.Error("Exception", e);

                CalendarServiceFault fault = new CalendarServiceFault("GetReportSchema", "DB Failure", -1, e);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }

            return data.ToString();
        }

        /// <summary>
        /// Lists transactions grouped by category, with the same amount, tax, additional-charge and
        /// additional-tax columns as the income/expense report but no type level. The caller has
        /// usually already narrowed filter.typeFilter to income or expense.
        /// </summary>
        private string GetDataCategoryFiltered(int langId, long timeZoneDiff, ReportFilter filter)
        {
            StringBuilder categoryData = new StringBuilder();
            try
            {
                // The criterion combines the category and date-range conditions from the filter.
                // The sort puts each category's transactions next to each other for the grouping
                // below.
                AbstractCriterion criterionValue = ReportFilterHelper.getTxnCategoryAndDateRangeCriteria(filter);
                categoryData.Append("<ReportData><Rows>");
                IList<Transaction> transactionList = PersistenceManager.getInstance().RetrieveAllMultipleSort<Transaction>(criterionValue,
                    new string[] { "TransactionCategory", "TransactionDate", "ReceiptNo" }, 
                    new bool[] { true, false, true });

                double txnTotalAmountValue = 0;
                double txnTotalTaxValue = 0;
                double txnTotalOtherChargesValue = 0;
                double txnTotalOtherTaxesValue = 0;
                double txnTotalTaxableAmountValue = 0;

                StringBuilder categoryDetails = new StringBuilder();
                StringBuilder dataValue = new StringBuilder();

                TransactionCategory currentCategory = null;
                foreach (Transaction transValue in transactionList)
                {
                    // There is no balance-sheet check in this report: every transaction returned
                    // by the criterion is grouped and totalled.
                    if (currentCategory == null)
                    {
                        currentCategory = transValue.TransactionCategory;
                    }

                    //Handle grouping based on Category
                    if (transValue.TransactionCategory.TransactionCategoryId != currentCategory.TransactionCategoryId)
                    {
                        // A category change closes the previous category into categoryDetails.
                        // Those closed rows are written only at the end, after the last category's
                        // row.
                        categoryDetails.AppendFormat(
                            "<Row Category=\"{0}\" Amount=\"{1}\" Tax=\"{2}\" AdditionalCharges=\"{3}\" AdditionalTax=\"{4}\" Total=\"{5}\">{6}</Row>",
                            getDisplayName(currentCategory, langId),
                            txnTotalTaxableAmountValue.ToString("n2"),
                            txnTotalTaxValue.ToString("n2"),
                            txnTotalOtherChargesValue.ToString("n2"),
                            txnTotalOtherTaxesValue.ToString("n2"),
                            txnTotalAmountValue.ToString("n2"),
                            dataValue.ToString());

                        // Only the current category's detail rows and sums are reset. Closed
                        // categories stay buffered in categoryDetails.
                        currentCategory = transValue.TransactionCategory;
                        dataValue.Clear();
                        txnTotalAmountValue = 0;
                        txnTotalTaxableAmountValue = 0;
                        txnTotalTaxValue = 0;
                        txnTotalOtherChargesValue = 0;
                        txnTotalOtherTaxesValue = 0;
                    }

                    //Calculate total amount of a given txn
                    double totalAmount = 0;
                    double taxableAmount = 0;
                    double totalTax = 0;

                    foreach (LineItem lineItem in transValue.LineItems)
                    {
                        LineItemDTO lineItemValue = LineItemConverter.convertToDetailDTO(lineItem);
                        taxableAmount += lineItemValue.Amount;
                        totalTax += lineItemValue.Tax;
                    }

                    // Transaction total = item Amounts + item Taxes + AdditionalCharges1 +
                    // AdditionalCharges2 + AdditionalTaxes + RoundOff. As in the income/expense
                    // report, RoundOff appears only in the total column.
                    totalAmount += taxableAmount + totalTax + transValue.AdditionalCharges1 + transValue.AdditionalCharges2 +
                        transValue.AdditionalTaxes + transValue.RoundOff;
                    txnTotalAmountValue += totalAmount;
                    txnTotalTaxableAmountValue += taxableAmount;
                    txnTotalTaxValue += totalTax;
                    txnTotalOtherTaxesValue += transValue.AdditionalTaxes;
                    txnTotalOtherChargesValue += transValue.AdditionalCharges1 + transValue.AdditionalCharges2;

                    dataValue.AppendFormat(
                        "<Row Id=\"{0}\" Contact=\"{1}\" Date=\"{2}\" ReceiptNo=\"{3}\" ReferenceNo=\"{4}\" Amount=\"{5}\" Tax=\"{6}\" AdditionalCharges=\"{7}\" AdditionalTax=\"{8}\" Total=\"{9}\"/>",
                        transValue.Id,
                        getContactName(transValue.Contact),
                        DateTimeHelper.getShortDate(transValue.TransactionDate + timeZoneDiff).ToString("dd-MMM-yyyy"),
                        transValue.ReceiptNo,
                        transValue.ReferenceNo,
                        taxableAmount.ToString("n2"),
                        totalTax.ToString("n2"),
                        (transValue.AdditionalCharges1 + transValue.AdditionalCharges2).ToString("n2"),
                        transValue.AdditionalTaxes.ToString("n2"),
                        totalAmount.ToString("n2"));
                }

                // The output puts the last category's row first, followed by categoryDetails,
                // which holds all earlier categories in sort order. With no transactions, only the
                // empty wrapper is returned.
                if (transactionList.Count > 0)
                {
                    categoryData.AppendFormat(
                        "<Row Category=\"{0}\" Amount=\"{1}\" Tax=\"{2}\" AdditionalCharges=\"{3}\" AdditionalTax=\"{4}\" Total=\"{5}\">{6}</Row>{7}",
                        getDisplayName(currentCategory, langId),
                        txnTotalTaxableAmountValue.ToString("n2"),
                        txnTotalTaxValue.ToString("n2"),
                        txnTotalOtherChargesValue.ToString("n2"),
                        txnTotalOtherTaxesValue.ToString("n2"),
                        txnTotalAmountValue.ToString("n2"),
                        dataValue.ToString(),
                        categoryDetails.ToString());
                }

                categoryData.Append("</Rows></ReportData>");
            }
            catch (Exception e)
            {
                log.Error("Exception", e);

                CalendarServiceFault fault = new CalendarServiceFault("GetReportSchema", "DB Failure", -1, e);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }

            return categoryData.ToString();
        }

        /// <summary>
        /// Summarises tax per tax code, separately for income and for expense transactions. Each
        /// side goes into its own TaxReportAggregator, and each aggregated code becomes one row
        /// under an income or expense Type row.
        /// </summary>
        private string GetTaxDetailData(int langId, long timeZoneDiff, ReportFilter filter)
        {
            StringBuilder taxDetail = new StringBuilder();
            try
            {
                // The date-range criterion selects the transactions. No sort is requested, because
                // the aggregators group by tax code themselves.
                AbstractCriterion criterionValue = ReportFilterHelper.getTxnDateRangeCriteria(filter);
                // Indexed below as incomeType[0], so the income type must exist. If the lookup
                // comes back empty, the indexing throws inside the try and the call fails with the
                // service fault.
                IList<TransactionType> incomeType = PersistenceManager.getInstance().
                        RetrieveEqualsIgnoreCase<TransactionType>("TypeName", Constants.income);

                // Every transaction whose type is not the income type, whatever that type is, is
                // added to expenseAggregator.
                TaxReportAggregator incomeAggregator = new TaxReportAggregator();
                TaxReportAggregator expenseAggregator = new TaxReportAggregator();
                IList<Transaction> transactionList = PersistenceManager.getInstance().Retrieve<Transaction>(criterionValue, null, true);
                foreach (Transaction transValue in transactionList)
                {
                    // The transaction DTO is built for every transaction, even ones the
                    // balance-sheet check then skips. Only addAdditionalTaxCode uses it.
                    TransactionDetailDTO trnDTO = TransactionConverter.convertToDetailDTO(transValue, langId);
                    if (transValue.TransactionCategory.IsBalanceSheetRelevant)
                    {
                        if (transValue.TransactionType.TransactionTypeId == incomeType[0].TransactionTypeId)
                        {
                            foreach (LineItem lineItem in transValue.LineItems)
                            {
                                LineItemDTO lineItemValue = LineItemConverter.convertToDetailDTO(lineItem);
                                // A line item with no sub-tax code names is added as a single tax
                                // code with its rate, tax and amount. If any of the three names is
                                // set, the whole converted DTO goes to addTaxCodeGroup instead.
                                if (string.IsNullOrWhiteSpace(lineItemValue.SubTaxCodeName1)
                                    && string.IsNullOrWhiteSpace(lineItemValue.SubTaxCodeName2)
                                    && string.IsNullOrWhiteSpace(lineItemValue.SubTaxCodeName3))
                                {
                                    incomeAggregator.addTaxCode(lineItemValue.TaxCodeName, lineItemValue.TaxRate,
                                        lineItemValue.Tax, lineItemValue.Amount);
                                }
                                else
                                {
                                    incomeAggregator.addTaxCodeGroup(lineItemValue);
                                }
                            }

                            // The transaction-level additional taxes are aggregated only when they
                            // are positive. Zero or negative AdditionalTaxes add nothing to the
                            // summary.
                            if (transValue.AdditionalTaxes > 0)
                            {
                                incomeAggregator.addAdditionalTaxCode(trnDTO);
                            }
                        }
                        else
                        {
                            // Expense side: the same split between single codes and code groups,
                            // fed into expenseAggregator.
                            foreach (LineItem lineItem in transValue.LineItems)
                            {
                                LineItemDTO lineItemValue = LineItemConverter.convertToDetailDTO(lineItem);
                                if (string.IsNullOrWhiteSpace(lineItemValue.SubTaxCodeName1)
                                    && string.IsNullOrWhiteSpace(lineItemValue.SubTaxCodeName2)
                                    && string.IsNullOrWhiteSpace(lineItemValue.SubTaxCodeName3))
                                {
                                    expenseAggregator.addTaxCode(lineItemValue.TaxCodeName, lineItemValue.TaxRate,
                                        lineItemValue.Tax, lineItemValue.Amount);
                                }
                                else
                                {
                                    expenseAggregator.addTaxCodeGroup(lineItemValue);
                                }
                            }

                            if (transValue.AdditionalTaxes > 0)
                            {
                                expenseAggregator.addAdditionalTaxCode(trnDTO);
                            }
                        }
                    }
                }

                StringBuilder incomeTax = new StringBuilder();
                // One row per entry in taxCodeList, in the order the aggregator keeps. The code
                // name is HTML-encoded, and the tax rate is written with default formatting rather
                // than "n2".
                foreach (TaxAggregate taxAggregate in incomeAggregator.taxCodeList)
                {
                    incomeTax.AppendFormat(
                        "<Row CodeName=\"{0}\" TaxRate=\"{1}\" Amount=\"{2}\" TotalTax=\"{3}\"/>",
                        WebUtility.HtmlEncode(taxAggregate.TaxCodeName), taxAggregate.TaxRate,
                        taxAggregate.Amount.ToString("n2"),
                        taxAggregate.TotalTax.ToString("n2"));
                }

                StringBuilder expenseTax = new StringBuilder();
                foreach (TaxAggregate taxAggregate in expenseAggregator.taxCodeList)
                {
                    expenseTax.AppendFormat(
                        "<Row CodeName=\"{0}\" TaxRate=\"{1}\" Amount=\"{2}\" TotalTax=\"{3}\"/>",
                        WebUtility.HtmlEncode(taxAggregate.TaxCodeName), taxAggregate.TaxRate,
                        taxAggregate.Amount.ToString("n2"),
                        taxAggregate.TotalTax.ToString("n2"));
                }

                // The wrapper is opened only after both aggregations have finished, because the
                // report is written all at once.
                taxDetail.Append("<ReportData><Rows>");

                string incomeString = incomeTax.ToString();
                // A side with no aggregated codes is left out completely, so a report with only
                // expenses has a single Type row.
                if (!string.IsNullOrWhiteSpace(incomeString))
                {
                    taxDetail.AppendFormat("<Row Type=\"{0}\">{1}</Row>",
                        Constants.income, incomeString);
                }

                string expenseString = expenseTax.ToString();
                if (!string.IsNullOrWhiteSpace(expenseString))
                {
                    taxDetail.AppendFormat("<Row Type=\"{0}\">{1}</Row>",
                        Constants.expense, expenseString);
                }

                taxDetail.Append("</Rows></ReportData>");
            }
            catch (Exception e)
            {
                log.Error("Exception", e);

                CalendarServiceFault fault = new CalendarServiceFault("GetReportSchema", "DB Failure", -1, e);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }

            return taxDetail.ToString();
        }

        /// <summary>
        /// Lists every item that matches the product item criterion, with its name, description and
        /// current stock. It does not use the filter, the language or the time-zone offset.
        /// </summary>
        private string GetItemStockReport(int langId, long timeZoneDiff, ReportFilter filter)
        {
            StringBuilder stockData = new StringBuilder();
            try
            {
                // The product item type is looked up by name, ignoring case, and its first match
                // is used. An empty lookup makes productType[0] throw, and that surfaces as the
                // service fault.
                IList<ItemType> productType = PersistenceManager.getInstance().
                        RetrieveEqualsIgnoreCase<ItemType>("TypeName", Constants.product);
                AbstractCriterion criterionValue = ReportFilterHelper.getProductItemCriteria(productType[0].ItemTypeId);

                // Retrieve is called with no sort property, so the rows come in whatever order the
                // query returns.
                IList<Item> itemList = PersistenceManager.getInstance().Retrieve<Item>(criterionValue, null, true);

                stockData.Append("<ReportData><Rows>");
                foreach (Item item in itemList)
                {
                    // Name and description are HTML-encoded. CurrentStock is written with its
                    // default string format.
                    stockData.AppendFormat("<Row Item=\"{0}\" Description=\"{1}\" CurrentStock=\"{2}\"/>",
                        WebUtility.HtmlEncode(item.Name), WebUtility.HtmlEncode(item.Description), item.CurrentStock);
                }

                stockData.Append("</Rows></ReportData>");
            }
            catch (Exception e)
            {
                log.Error("Exception", e);

                CalendarServiceFault fault = new CalendarServiceFault("GetReportSchema", "DB Failure", -1, e);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }

            return stockData.ToString();
        }

        /// <summary>
        /// For each active bank account, lists the records inside the filter's date range and shows
        /// a balance worked out from all of the account's records. Accounts are ordered by
        /// BankName.
        /// </summary>
        private string GetBankBalanceReport(int langId, long timeZoneDiff, ReportFilter filter)
        {
            StringBuilder bankBalanceData = new StringBuilder();
            try
            {
                AbstractCriterion criterionValue = null;
                // When AccountFilter is set, only active accounts whose Id is in that list are
                // included. Otherwise every active account is included.
                if (filter.AccountFilter != null)
                {
                    criterionValue = PersistenceManager.BuildAndCriteria(
                        PersistenceManager.BuildEqCriteria("IsActive", true),
                        PersistenceManager.BuildInCriteria("Id", filter.AccountFilter.ToArray()));
                }
                else
                {
                    criterionValue = PersistenceManager.BuildEqCriteria("IsActive", true);
                }

                // The credit record type is looked up by name. Its first match decides, for each
                // record, whether the record adds to or subtracts from the balance.
                IList<BankTransactionType> creditRecordType = PersistenceManager.getInstance().
                        RetrieveEqualsIgnoreCase<BankTransactionType>("TypeName", Constants.credit);

                IList<BankAccount> accountList = PersistenceManager.getInstance().Retrieve<BankAccount>(criterionValue,
                    "BankName", true);
                // The three sums and recordDetails are per account. They are reset at the end of
                // each account's pass.
                double totalAmount = 0;
                double debitAmount = 0;
                double creditAmount = 0;
                StringBuilder recordDetails = new StringBuilder();
                StringBuilder accountNoDetails = new StringBuilder();

                bankBalanceData.Append("<ReportData><Rows>");
                foreach (BankAccount account in accountList)
                {
                    foreach (BankRecords record in account.BankRecords)
                    {
                        // Records of the credit type add to the balance. Every other type
                        // subtracts from it.
                        if (record.TransactionType.TypeId == creditRecordType[0].TypeId)
                        {
                            // The range check compares DateRangeStart/DateRangeEnd ticks against
                            // the stored TransactionDate, inclusive at both ends. Both range
                            // values must be present.
                            if (filter.DateRangeStart.Value.Ticks <= record.TransactionDate 
                                && filter.DateRangeEnd.Value.Ticks >= record.TransactionDate)
                            {
                                recordDetails.AppendFormat(
                                    "<Row TransactionDate=\"{0}\" Remarks=\"{1}\" CreditAmount=\"{2}\"/>",
                                    DateTimeHelper.getShortDate(record.TransactionDate + timeZoneDiff).ToString("dd-MMM-yyyy"),
                                    WebUtility.HtmlEncode(record.Remarks),
                                    record.Amount.ToString("n2"));
                                // In-range credit-type amounts are summed into debitAmount, and
                                // that value is written to the account row's CreditAmount
                                // attribute. creditAmount likewise feeds DebitAmount.
                                debitAmount += record.Amount;
                            }
                            // The balance includes every record, in range or not. For example, a
                            // credit of 500 inside the range and a debit of 200 before it give a
                            // balance of 300, while only the 500 row is listed.
                            totalAmount += record.Amount;
                        }
                        else
                        {
                            if (filter.DateRangeStart.Value.Ticks <= record.TransactionDate
                                && filter.DateRangeEnd.Value.Ticks >= record.TransactionDate)
                            {
                                recordDetails.AppendFormat(
                                    "<Row TransactionDate=\"{0}\" Remarks=\"{1}\" DebitAmount=\"{2}\"/>",
                                    DateTimeHelper.getShortDate(record.TransactionDate + timeZoneDiff).ToString("dd-MMM-yyyy"),
                                    WebUtility.HtmlEncode(record.Remarks),
                                    record.Amount.ToString("n2"));
                                creditAmount += record.Amount;
                            }
                            totalAmount -= record.Amount;
                        }

                    }

                    // The account label is the account number followed by the balance in brackets,
                    // with four spaces between them.
                    accountNoDetails.Clear();
                    accountNoDetails.AppendFormat("{0}    (Current Balance: {1})", account.AccountNumber, 
                        totalAmount.ToString("n2"));

                    // One row per account, even when no record falls in the date range. In that
                    // case it has no child rows and both in-range sums are 0.
                    bankBalanceData.AppendFormat(
                            "<Row AccountNumber=\"{0}\" Bank=\"{1}\" CreditAmount=\"{2}\" DebitAmount=\"{3}\">{4}</Row>",
                            accountNoDetails.ToString(),
                            WebUtility.HtmlEncode(account.BankName),
                            debitAmount.ToString("n2"),
                            creditAmount.ToString("n2"),
                            recordDetails.ToString());
                    creditAmount = 0;
                    debitAmount = 0;
                    totalAmount = 0;
                    recordDetails.Clear();
                }
                bankBalanceData.Append("</Rows></ReportData>");
            }
            catch (Exception e)
            {
                log.Error("Exception", e);

                CalendarServiceFault fault = new CalendarServiceFault("GetBankBalanceReport", "DB Failure", -1, e);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }

            return bankBalanceData.ToString();
        }

        /// <summary>
        /// Sales under internal tax codes, grouped by InternalTaxCode. Each transaction row lists
        /// the company's city, the contact's city, the item names, the sales amount and the tax
        /// worked out from the transaction's InternalTaxRate.
        /// </summary>
        private string GetInternalTaxSalesReport(int langId, long timeZoneDiff, ReportFilter filter)
        {
            StringBuilder salesData = new StringBuilder();
            try
            {
                // The From city comes from the company record, but only when exactly one
                // CompanyInfo exists. Otherwise it stays empty.
                string fromCity = string.Empty;
                IList<CompanyInfo> company = PersistenceManager.getInstance().RetrieveAll<CompanyInfo>(null, true);
                if (company.Count == 1)
                {
                    fromCity = WebUtility.HtmlEncode(company[0].City);
                }

                // getInternalTaxCriteria selects the transactions. The sort puts InternalTaxCode
                // first, so each tax code's transactions are contiguous.
                AbstractCriterion criterionValue = ReportFilterHelper.getInternalTaxCriteria(filter);
                salesData.Append("<ReportData><Rows>");
                IList<Transaction> transactionList = PersistenceManager.getInstance().RetrieveAllMultipleSort<Transaction>(criterionValue,
                    new string[] { 
                    "InternalTaxCode", "TransactionDate" }, new bool[] { true, true });

                double salesAmount = 0;
                double totalSalesAmount = 0;
                double totalSalesTax = 0;
                double taxCodeSalesAmount = 0;
                double taxCodeTaxAmount = 0;

                // items maps each HTML-encoded item name to its summed quantity within one
                // transaction. The dictionary and the string buffers are reused and cleared for
                // every transaction.
                Dictionary<string, double> items = new Dictionary<string, double>();
                StringBuilder itemNumber = new StringBuilder();
                StringBuilder itemQuantity = new StringBuilder();
                StringBuilder saleData = new StringBuilder();
                StringBuilder taxCodeData = new StringBuilder();

                // currentTaxCode is set from the first balance-sheet-relevant transaction and is
                // used for the grouping below.
                TaxCode currentTaxCode = null;
                foreach (Transaction transValue in transactionList)
                {
                    if (transValue.TransactionCategory.IsBalanceSheetRelevant)
                    {
                        if (currentTaxCode == null)
                        {
                            currentTaxCode = transValue.InternalTaxCode;
                        }

                        // A new tax code closes the previous one into taxCodeData with that code's
                        // summed sales and tax. Tax code rows therefore appear in sort order.
                        if (transValue.InternalTaxCode.TaxCodeId != currentTaxCode.TaxCodeId)
                        {
                            taxCodeData.AppendFormat("<Row TaxCode=\"{0}\" SalesAmount=\"{1}\" TaxAmount=\"{2}\">{3}</Row>",
                                        WebUtility.HtmlEncode(currentTaxCode.CodeName), taxCodeSalesAmount.ToString("n2"), 
                                        taxCodeTaxAmount.ToString("n2"), saleData.ToString());
                            saleData.Clear();
                            currentTaxCode = transValue.InternalTaxCode;
                            taxCodeTaxAmount = 0;
                            taxCodeSalesAmount = 0;
                        }
                        
                        // Per-transaction state is reset before the line items are read, so
                        // nothing carries over from the previous transaction.
                        salesAmount = 0;
                        items.Clear();
                        itemQuantity.Clear();
                        itemNumber.Clear();

                        foreach (LineItem lineItem in transValue.LineItems)
                        {
                            LineItemDTO lineItemValue = LineItemConverter.convertToDetailDTO(lineItem);
                            // salesAmount is the sum of the items' TotalAmount. Header charges and
                            // round-off are not included in this report.
                            salesAmount += lineItemValue.TotalAmount;

                            // Line items with the same encoded name are merged. For example, two
                            // lines of the same item with quantities 2 and 3 give one entry with
                            // 5.
                            if (items.ContainsKey(WebUtility.HtmlEncode(lineItemValue.Item.Name)))
                            {
                                items[WebUtility.HtmlEncode(lineItemValue.Item.Name)] = items[WebUtility.HtmlEncode(lineItemValue.Item.Name)]
                                    + lineItemValue.Quantity;
                            }
                            else
                            {
                                items.Add(WebUtility.HtmlEncode(lineItemValue.Item.Name), lineItemValue.Quantity);
                            }
                        }

                        // Item names are joined with Environment.NewLine. The first item is
                        // appended without a separator, so there is no leading or trailing
                        // newline.
                        if (items.Count > 0)
                        {
                            itemNumber.Append(items.ElementAt(0).Key);
                            itemQuantity.Append(items.ElementAt(0).Value);
                            for (int i = 1; i < items.Count; i++)
                            {
                                itemNumber.AppendFormat("{0}{1}", Environment.NewLine, items.ElementAt(i).Key);
                                itemQuantity.AppendFormat("{0}{1}", Environment.NewLine, items.ElementAt(i).Value);
                            }
                        }

                        // The tax on each row is salesAmount * InternalTaxRate / 100. For example,
                        // 2,000 at a rate of 4 gives 80. The same expression is added again to the
                        // tax-code and grand totals below.
                        saleData.AppendFormat(
                            "<Row Id=\"{0}\" Date=\"{1}\" From=\"{2}\" To=\"{3}\" Commodity=\"{4}\" SalesAmount=\"{5}\" TaxAmount=\"{6}\"/>",
                            transValue.Id,
                            DateTimeHelper.getShortDate(transValue.TransactionDate + timeZoneDiff).ToString("dd-MMM-yyyy"),
                            fromCity,
                            getContactCity(transValue.Contact),
                            itemNumber.ToString(),
                            salesAmount.ToString("n2"),
                            ((salesAmount * transValue.InternalTaxRate) / 100).ToString("n2"));

                        // The tax-code sums reset at each code change. totalSalesAmount and
                        // totalSalesTax run across all codes for the optional Total row.
                        taxCodeSalesAmount += salesAmount;
                        taxCodeTaxAmount += ((salesAmount * transValue.InternalTaxRate) / 100);

                        totalSalesAmount += salesAmount;
                        totalSalesTax += ((salesAmount * transValue.InternalTaxRate) / 100);
                    }
                }

                // saleData is non-empty only if some transaction qualified. In that case
                // currentTaxCode is set and the last code can be flushed.
                if (saleData.Length > 0)
                {
                    taxCodeData.AppendFormat("<Row TaxCode=\"{0}\" SalesAmount=\"{1}\" TaxAmount=\"{2}\">{3}</Row>",
                                WebUtility.HtmlEncode(currentTaxCode.CodeName), taxCodeSalesAmount.ToString("n2"),
                                taxCodeTaxAmount.ToString("n2"), saleData.ToString());

                    // When the filter names more than one tax code, all code rows are nested under
                    // a single row labelled Total with the grand sums. Otherwise the code rows sit
                    // directly under Rows.
                    if (filter.TaxFilter != null && filter.TaxFilter.Count > 1)
                    {
                        salesData.AppendFormat("<Row TaxCode=\"{0}\" SalesAmount=\"{1}\" TaxAmount=\"{2}\">{3}</Row>",
                                "Total", totalSalesAmount.ToString("n2"), totalSalesTax.ToString("n2"), taxCodeData.ToString());
                    }
                    else
                    {
                        salesData.AppendFormat("{0}", taxCodeData.ToString());
                    }
                }

                salesData.Append("</Rows></ReportData>");
            }
            catch (Exception e)
            {
                log.Error("Exception", e);

                CalendarServiceFault fault = new CalendarServiceFault("GetSalesReport", "DB Failure", -1, e);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }

            return salesData.ToString();
        }

        /// <summary>
        /// Purchases under internal tax codes. This follows the sales report, but each row shows
        /// the seller's name, the item quantities and the units instead of the cities.
        /// </summary>
        private string GetInternalTaxPurchaseReport(int langId, long timeZoneDiff, ReportFilter filter)
        {
            StringBuilder purchaseData = new StringBuilder();
            try
            {
                // Uses the same internal-tax criterion and the same sort as the sales report. The
                // caller has set filter.typeFilter to the expense type beforehand.
                AbstractCriterion criterionValue = ReportFilterHelper.getInternalTaxCriteria(filter);
                purchaseData.Append("<ReportData><Rows>");
                IList<Transaction> transactionList = PersistenceManager.getInstance().RetrieveAllMultipleSort<Transaction>(criterionValue,
                    new string[] { 
                    "InternalTaxCode", "TransactionDate" }, new bool[] { true, true });

                double salesAmount = 0;
                double taxCodeSalesAmount = 0;
                double taxCodeTaxAmount = 0;
                double totalPurchaseAmount = 0;
                double totalPurchaseTax = 0;

                Dictionary<string, double> items = new Dictionary<string, double>();
                StringBuilder itemNumber = new StringBuilder();
                StringBuilder itemQuantity = new StringBuilder();
                StringBuilder unit = new StringBuilder();
                StringBuilder saleData = new StringBuilder();
                StringBuilder taxCodeData = new StringBuilder();

                TaxCode currentTaxCode = null;
                foreach (Transaction transValue in transactionList)
                {
                    if (transValue.TransactionCategory.IsBalanceSheetRelevant)
                    {
                        if (currentTaxCode == null)
                        {
                            currentTaxCode = transValue.InternalTaxCode;
                        }

                        if (transValue.InternalTaxCode.TaxCodeId != currentTaxCode.TaxCodeId)
                        {
                            taxCodeData.AppendFormat("<Row TaxCode=\"{0}\" Amount=\"{1}\" TaxAmount=\"{2}\">{3}</Row>",
                                        WebUtility.HtmlEncode(currentTaxCode.CodeName), taxCodeSalesAmount.ToString("n2"),
                                        taxCodeTaxAmount.ToString("n2"), saleData.ToString());
                            saleData.Clear();
                            currentTaxCode = transValue.InternalTaxCode;
                            taxCodeTaxAmount = 0;
                            taxCodeSalesAmount = 0;
                        }

                        // All per-transaction buffers, including the unit list, are cleared before
                        // each transaction's line items are read.
                        salesAmount = 0;
                        items.Clear();
                        itemQuantity.Clear();
                        itemNumber.Clear();
                        unit.Clear();

                        foreach (LineItem lineItem in transValue.LineItems)
                        {
                            LineItemDTO lineItemValue = LineItemConverter.convertToDetailDTO(lineItem);
                            salesAmount += lineItemValue.TotalAmount;

                            if (items.ContainsKey(WebUtility.HtmlEncode(lineItemValue.Item.Name)))
                            {
                                items[WebUtility.HtmlEncode(lineItemValue.Item.Name)] = items[WebUtility.HtmlEncode(lineItemValue.Item.Name)]
                                    + lineItemValue.Quantity;
                            }
                            else
                            {
                                items.Add(WebUtility.HtmlEncode(lineItemValue.Item.Name), lineItemValue.Quantity);
                                // A unit is recorded only the first time an item name appears, so
                                // the units stay in step with the merged item names. Each unit is
                                // followed by a newline, so this string ends with one.
                                unit.AppendFormat("{0}{1}", lineItemValue.Item.UnitOfMeasure.Unit, Environment.NewLine);
                            }
                        }

                        if (items.Count > 0)
                        {
                            itemNumber.Append(items.ElementAt(0).Key);
                            itemQuantity.Append(items.ElementAt(0).Value);
                            for (int i = 1; i < items.Count; i++)
                            {
                                itemNumber.AppendFormat("{0}{1}", Environment.NewLine, items.ElementAt(i).Key);
                                itemQuantity.AppendFormat("{0}{1}", Environment.NewLine, items.ElementAt(i).Value);
                            }
                        }

                        // Commodity, Quantity and Unit are newline-joined lists in matching order.
                        // Amount and TaxAmount use the same per-row formula as the sales report.
                        saleData.AppendFormat(
                            "<Row Id=\"{0}\" Date=\"{1}\" Seller=\"{2}\" Commodity=\"{3}\" Quantity=\"{4}\" Unit=\"{5}\" Amount=\"{6}\" TaxAmount=\"{7}\"/>",
                            transValue.Id,
                            DateTimeHelper.getShortDate(transValue.TransactionDate + timeZoneDiff).ToString("dd-MMM-yyyy"),
                            getContactName(transValue.Contact),
                            itemNumber.ToString(),
                            itemQuantity.ToString(),
                            unit.ToString(),
                            salesAmount.ToString("n2"),
                            ((salesAmount * transValue.InternalTaxRate) / 100).ToString("n2"));

                        taxCodeSalesAmount += salesAmount;
                        taxCodeTaxAmount += (salesAmount * transValue.InternalTaxRate) / 100;

                        totalPurchaseAmount += salesAmount;
                        totalPurchaseTax += (salesAmount * transValue.InternalTaxRate) / 100;
                    }
                }

                // Flushes the last tax code when any transaction qualified. The combined Total row
                // is added only when more than one tax code was requested.
                if (saleData.Length > 0)
                {
                    taxCodeData.AppendFormat("<Row TaxCode=\"{0}\" Amount=\"{1}\" TaxAmount=\"{2}\">{3}</Row>",
                                WebUtility.HtmlEncode(currentTaxCode.CodeName), taxCodeSalesAmount.ToString("n2"),
                                taxCodeTaxAmount.ToString("n2"), saleData.ToString());

                    if (filter.TaxFilter != null && filter.TaxFilter.Count > 1)
                    {
                        purchaseData.AppendFormat("<Row TaxCode=\"{0}\" Amount=\"{1}\" TaxAmount=\"{2}\">{3}</Row>",
                                "Total", totalPurchaseAmount.ToString("n2"), totalPurchaseTax.ToString("n2"), taxCodeData.ToString());
                    }
                    else
                    {
                        purchaseData.AppendFormat("{0}", taxCodeData.ToString());
                    }
                }

                purchaseData.Append("</Rows></ReportData>");
            }
            catch (Exception e)
            {
                log.Error("Exception", e);

                CalendarServiceFault fault = new CalendarServiceFault("GetPurchaseReport", "DB Failure", -1, e);
                FaultReason faultReason = new FaultReason("Service Operation failed.");
                throw new FaultException<CalendarServiceFault>(fault, faultReason);
            }

            return purchaseData.ToString();
        }

        /// <summary>
        /// Returns "City, State" when both are non-blank. Otherwise it joins them with no
        /// separator, so the result is just whichever one is present. A missing contact or address
        /// gives an empty string.
        /// </summary>
        private object getContactCity(Contact contact)
        {
            if (contact == null || contact.Address == null)
            {
                return string.Empty;
            }

            string addrState = string.Empty;
            // The ", " separator is added only when both parts have text. For example, City "A"
            // with State "B" gives "A, B", and City "A" with an empty State gives "A".
            if (!string.IsNullOrWhiteSpace(contact.Address.City) && !string.IsNullOrWhiteSpace(contact.Address.State))
            {
                addrState = ", ";
            }

            return WebUtility.HtmlEncode(contact.Address.City + addrState + contact.Address.State);
        }

        /// <summary>
        /// Full name as FirstName + " " + LastName, HTML-encoded. A null contact gives an empty
        /// string, so rows without a contact still format.
        /// </summary>
        private object getContactName(Contact contact)
        {
            if (contact != null)
            {
                return WebUtility.HtmlEncode(contact.FirstName + " " + contact.LastName);
            }

            return string.Empty;
        }

        /// <summary>
        /// Both display-name overloads return the stored name HTML-encoded, so it is safe to place
        /// inside an XML attribute.
        /// </summary>
        private string getDisplayName(TransactionType type, int langId)
        {
            return WebUtility.HtmlEncode(type.TypeName);
        }

        private string getDisplayName(TransactionCategory category, int langId)
        {
            return WebUtility.HtmlEncode(category.CategoryName);
        }

        /// <summary>
        /// Same formatting as getContactName, but it returns string. It is used for the agent
        /// attribute in the commission report.
        /// </summary>
        private string getAgentName(Contact currentAgent)
        {
            if (currentAgent == null)
            {
                return string.Empty;
            }

            return WebUtility.HtmlEncode(currentAgent.FirstName + " " + currentAgent.LastName);
        }

        /// <summary>
        /// Only the primary phone is shown, HTML-encoded. A null contact gives an empty string.
        /// </summary>
        private string getContactPhone(Contact contact)
        {
            if (contact != null)
            {
                return WebUtility.HtmlEncode(contact.PhonePrimary);
            }

            return string.Empty;
        }
    }
}
