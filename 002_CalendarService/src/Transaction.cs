/*
 * Internal transaction entity derived from GUIDDataEntity, holding title, notes, receipt and
 * reference numbers, type, category and contact, an amount, due and transaction dates as long
 * values, line items and payment details, tax and round-off fields, two additional charge amounts
 * each beside its own label, and agent commission data.
 */
using System.Collections.Generic;
using CalendarService.Internal;

namespace CalendarService {
  internal class Transaction : GUIDDataEntity {
    internal string Title { get; set; }
    internal string Notes { get; set; }
    internal long ReceiptNo { get; set; }
    internal string ReferenceNo { get; set; }
    internal TransactionType TransactionType { get; set; }
    internal TransactionCategory TransactionCategory { get; set; }
    internal Contact Contact { get; set; }
    internal double Amount { get; set; }
    internal bool Completed { get; set; }
    internal long DueDate { get; set; }
    internal double AdditionalTaxes { get; set; }
    internal TaxCode AdditionalTaxCode { get; set; }
    /// <summary>
    /// Both lists are plain auto-properties, so they stay null until something assigns them.
    /// </summary>
    internal IList<LineItem> LineItems { get; set; }
    internal IList<PaymentDetail> PaymentDetails { get; set; }
    internal long TransactionDate { get; set; }
    internal double AdditionalCharges1 { get; set; }
    internal double AdditionalCharges2 { get; set; }
    internal double RoundOff { get; set; }
    internal AdditionalChargesLabel AdditionalChargesLabel1 { get; set; }
    internal AdditionalChargesLabel AdditionalChargesLabel2 { get; set; }
    internal Contact Agent { get; set; }
    /// <summary>
    /// Commission is held both as a percentage and as an amount; nothing here derives one from the
    /// other.
    /// </summary>
    internal bool IsCommissionPercentage { get; set; }
    internal double CommissionPercentage { get; set; }
    internal double CommissionAmount { get; set; }
    internal bool IsCommissionPaid { get; set; }
    internal string GoogleTxnId { get; set; }
    public TaxCode InternalTaxCode { get; set; }
    public double InternalTaxRate { get; set; }
  }
}
