/*
 * Converts transactions between the entity and two DTO shapes and computes their totals. The
 * detail direction converts each line through LineItemConverter, numbering lines from 1 and
 * summing their TotalAmount into SubTotal. It then adds additional taxes, the two additional
 * charges and round-off to get GrandTotal, and payments pass through PaymentConverter. The reverse
 * direction rebuilds lines and payments from the DTO and sets Completed by comparing the sum of
 * payments with the same kind of total. The list form recomputes the grand total from stored lines
 * and reports the amount still due.
 */
using System;
using System.Collections.Generic;
using CalendarService.DTO;

namespace CalendarService.Converters
{
    static class TransactionConverter
    {
        internal static TransactionDetailDTO convertToDetailDTO(Transaction sourceEntity, int langId)
        {
            TransactionDetailDTO transactionDetailDTO = new TransactionDetailDTO();
            transactionDetailDTO.Id = sourceEntity.Id;
            transactionDetailDTO.Title = sourceEntity.Title;
            transactionDetailDTO.Notes = sourceEntity.Notes;
            transactionDetailDTO.ReceiptNo = sourceEntity.ReceiptNo;
            transactionDetailDTO.ReferenceNo = sourceEntity.ReferenceNo;
            transactionDetailDTO.IsActive = sourceEntity.IsActive;
            if (sourceEntity.LastModifiedBy != null)
            {
                transactionDetailDTO.LastModifiedBy = UserConverter.convertForMapping(sourceEntity.LastModifiedBy);
            }
            if (sourceEntity.Contact != null)
            {
                transactionDetailDTO.Contact = ContactConverter.convertForRef(sourceEntity.Contact);
            }
            // Both dates are rebuilt from ticks; a stored 0 shows as DateTime.MinValue.
            transactionDetailDTO.TransactionDate = new DateTime(sourceEntity.TransactionDate);
            transactionDetailDTO.DueDate = new DateTime(sourceEntity.DueDate);
            transactionDetailDTO.TransactionCategory = sourceEntity.TransactionCategory;
            // PreviousCategoryId holds the category Id as loaded, and stays unset when there is no
            // category.
            if (sourceEntity.TransactionCategory != null)
            {
                transactionDetailDTO.PreviousCategoryId = sourceEntity.TransactionCategory.TransactionCategoryId;
            }
            transactionDetailDTO.TransactionType = sourceEntity.TransactionType;
            transactionDetailDTO.LastModifiedBy = UserConverter.convertForMapping(sourceEntity.LastModifiedBy);
            transactionDetailDTO.LastModifiedOn = new DateTime(sourceEntity.LastModifiedOn);
            transactionDetailDTO.CreatedOn = new DateTime(sourceEntity.CreatedOn);
            transactionDetailDTO.AdditionalCharges1 = sourceEntity.AdditionalCharges1;
            transactionDetailDTO.AdditionalCharges2 = sourceEntity.AdditionalCharges2;
            transactionDetailDTO.AdditionalChargesLabel1 = sourceEntity.AdditionalChargesLabel1;
            transactionDetailDTO.AdditionalChargesLabel2 = sourceEntity.AdditionalChargesLabel2;
            transactionDetailDTO.RoundOff = sourceEntity.RoundOff;
            if (sourceEntity.Agent != null)
            {
                transactionDetailDTO.Agent = ContactConverter.convertForRef(sourceEntity.Agent);
            }
            transactionDetailDTO.IsCommissionPercentage = sourceEntity.IsCommissionPercentage;
            transactionDetailDTO.CommissionAmount = sourceEntity.CommissionAmount;
            transactionDetailDTO.CommissionPercentage = sourceEntity.CommissionPercentage;
            transactionDetailDTO.IsCommissionPaid = sourceEntity.IsCommissionPaid;

            // Additional taxes come across only together with a tax code. Without one,
            // AdditionalTaxes keeps the DTO's initial value, which still enters GrandTotal below.
            if (sourceEntity.AdditionalTaxCode != null)
            {
                transactionDetailDTO.AdditionalTaxes = sourceEntity.AdditionalTaxes;
                transactionDetailDTO.AdditionalTaxCode = sourceEntity.AdditionalTaxCode;
                if (transactionDetailDTO.AdditionalTaxCode != null && transactionDetailDTO.AdditionalTaxCode.GroupTax != null)
                {
                    // As in ItemConverter, a group code's rate becomes the sum of its members'
                    // rates, so 2.5 and 2.5 give 5. Here a non-null but empty group yields 0.
                    transactionDetailDTO.AdditionalTaxCode.TaxRate = 0;
                    foreach (TaxCode taxCode in transactionDetailDTO.AdditionalTaxCode.GroupTax)
                    {
                        transactionDetailDTO.AdditionalTaxCode.TaxRate += taxCode.TaxRate;
                    }
                }
            }
            if (sourceEntity.LineItems != null)
            {
                transactionDetailDTO.LineItems = new List<LineItemDTO>();
            }
            double subTotal = 0;
            // Lines are renumbered 1, 2, 3 in stored order, replacing the numbers
            // LineItemConverter copied from the entity.
            int lineNumber = 1;

            // LineItems and PaymentDetails are skipped when null; the matching DTO list then stays
            // null.
            foreach (LineItem lineItem in sourceEntity.LineItems ?? new List<LineItem>())
            {
                LineItemDTO lineItemDTO = LineItemConverter.convertToDetailDTO(lineItem);
                lineItemDTO.Line_Number = lineNumber++;
                transactionDetailDTO.LineItems.Add(lineItemDTO);
                // TotalAmount already includes each line's tax, so SubTotal is a tax-inclusive
                // sum; lines of 118 and 59 give 177.
                subTotal += lineItemDTO.TotalAmount;
            }
            // SubTotal is 0 with no lines. GrandTotal below adds to it: SubTotal 177, additional
            // taxes 10, charges 5 and 0, and round-off -2 give 190.
            transactionDetailDTO.SubTotal = subTotal;

            //Each item's TaxAmount must be added to the GrandTotal because the tax amount is included in the rate if "RateIncludesTax" for an item is true. 
            transactionDetailDTO.GrandTotal = subTotal + transactionDetailDTO.AdditionalTaxes + transactionDetailDTO.AdditionalCharges1 + transactionDetailDTO.AdditionalCharges2 + transactionDetailDTO.RoundOff;
            if (sourceEntity.PaymentDetails != null)
            {
                transactionDetailDTO.PaymentDetails = new List<PaymentDetailDTO>();
            }
            foreach (PaymentDetail paymentDetail in sourceEntity.PaymentDetails ?? new List<PaymentDetail>())
            {
                // Payments are copied in order and not summed here; only the list form computes
                // the amount due.
                PaymentDetailDTO paymentDetailDTO = PaymentConverter.convert(paymentDetail);
                transactionDetailDTO.PaymentDetails.Add(paymentDetailDTO);
            }
            // Completed is copied as stored, not recomputed from payments in this direction.
            transactionDetailDTO.Completed = sourceEntity.Completed;
            transactionDetailDTO.InternalTaxCode = sourceEntity.InternalTaxCode;
            transactionDetailDTO.InternalTaxRate = sourceEntity.InternalTaxRate;
            return transactionDetailDTO;
        }

        /// <summary>
        /// Builds an entity from the client's detail DTO. The Id is copied unchanged, without the
        /// -1 check other converters use. CreatedOn, LastModifiedOn, LastModifiedBy and GoogleTxnId
        /// are not set here.
        /// </summary>
        internal static Transaction convert(TransactionDetailDTO sourceDto)
        {
            Transaction transactionEntity = new Transaction();
            transactionEntity.Id = sourceDto.Id;
            if (sourceDto.Contact != null)
            {
                transactionEntity.Contact = ContactConverter.convertFromRef(sourceDto.Contact);
            }
            transactionEntity.Title = sourceDto.Title;
            transactionEntity.Notes = sourceDto.Notes;
            transactionEntity.TransactionCategory = sourceDto.TransactionCategory;
            transactionEntity.TransactionType = sourceDto.TransactionType;
            // Additional tax fields are carried only when a tax code comes with them; otherwise
            // they keep the entity's initial values, which then feed the completion test below.
            if(sourceDto.AdditionalTaxCode != null)
            {
                transactionEntity.AdditionalTaxes = sourceDto.AdditionalTaxes;
                transactionEntity.AdditionalTaxCode = sourceDto.AdditionalTaxCode;
            }
            transactionEntity.ReferenceNo = sourceDto.ReferenceNo;
            transactionEntity.ReceiptNo = sourceDto.ReceiptNo;
            transactionEntity.DueDate = sourceDto.DueDate.Ticks;
            transactionEntity.IsActive = sourceDto.IsActive;
            if (sourceDto.Contact != null)
            {
                transactionEntity.Contact = ContactConverter.convertFromRef(sourceDto.Contact);
            }
            transactionEntity.RoundOff = sourceDto.RoundOff;
            transactionEntity.AdditionalCharges1 = sourceDto.AdditionalCharges1;
            transactionEntity.AdditionalCharges2 = sourceDto.AdditionalCharges2;
            transactionEntity.AdditionalChargesLabel1 = sourceDto.AdditionalChargesLabel1;
            transactionEntity.AdditionalChargesLabel2 = sourceDto.AdditionalChargesLabel2;
            if (sourceDto.Agent != null)
            {
                transactionEntity.Agent = ContactConverter.convertFromRef(sourceDto.Agent);
            }
            transactionEntity.IsCommissionPercentage = sourceDto.IsCommissionPercentage;
            transactionEntity.CommissionAmount = sourceDto.CommissionAmount;
            transactionEntity.CommissionPercentage = sourceDto.CommissionPercentage;
            transactionEntity.IsCommissionPaid = sourceDto.IsCommissionPaid;
            transactionEntity.TransactionDate = sourceDto.TransactionDate.Ticks;
            if (sourceDto.LineItems != null)
            {
                transactionEntity.LineItems = new List<LineItem>();
            }
            // subTotal sums the client's TotalAmount values rather than recomputing them from
            // quantities and rates, so completion depends on the figures the DTO carries.
            double subTotal = 0;
            foreach (LineItemDTO lineItemDTO in sourceDto.LineItems ?? new List<LineItemDTO>())
            {
                // Each line goes through LineItemConverter.convert, which keeps stored tax
                // snapshots for numbered lines and reads the item's tax code for new ones.
                LineItem lineItem = LineItemConverter.convert(lineItemDTO);
                transactionEntity.LineItems.Add(lineItem);
                subTotal += lineItemDTO.TotalAmount;
            }
            if (sourceDto.PaymentDetails != null)
            {
                transactionEntity.PaymentDetails = new List<PaymentDetail>();
            }
            double amountPaid = 0;
            foreach (PaymentDetailDTO paymentDetailDTO in sourceDto.PaymentDetails ?? new List<PaymentDetailDTO>())
            {
                PaymentDetail paymentDetail = PaymentConverter.convert(paymentDetailDTO);
                transactionEntity.PaymentDetails.Add(paymentDetail);
                // Payments of 100 and 90 against a total of 190 (subtotal 177, taxes 10, charges 5
                // and 0, round-off -2) make amountPaid 190, so the transaction is completed; 189
                // would not be.
                amountPaid += paymentDetailDTO.Amount;
            }
            // Completed is set when payments cover the grand total: the line subtotal with the
            // additional charges, additional taxes and round-off. A transaction with no lines and
            // no payments counts as completed (0 >= 0).
            if (amountPaid >= subTotal + transactionEntity.AdditionalCharges1 + transactionEntity.AdditionalCharges2 + transactionEntity.AdditionalTaxes + transactionEntity.RoundOff)
            {
                transactionEntity.Completed = true;
            }
            else
            {
                transactionEntity.Completed = false;
            }
            transactionEntity.InternalTaxCode = sourceDto.InternalTaxCode;
            transactionEntity.InternalTaxRate = sourceDto.InternalTaxRate;
            return transactionEntity;
        }

        /// <summary>
        /// Builds the list row. TransactionCategory, TransactionType and LineItems must be non-null
        /// because they are dereferenced or iterated without checks; PaymentDetails may be null.
        /// </summary>
        internal static TransactionDTO convert(Transaction sourceEntity, int langId)
        {
            TransactionDTO transactionDTO = new TransactionDTO();
            transactionDTO.Id = sourceEntity.Id;
            transactionDTO.IsActive = sourceEntity.IsActive;
            transactionDTO.TransactionCategory = sourceEntity.TransactionCategory.CategoryName;
            transactionDTO.TransactionType = sourceEntity.TransactionType.TypeName;
            double subTotal = 0;
            // Lines run through LineItemConverter only to get TotalAmount, so list totals use the
            // same tax arithmetic as the detail view.
            foreach (LineItem lineItem in sourceEntity.LineItems)
            {
                LineItemDTO lineItemDTO = LineItemConverter.convertToDetailDTO(lineItem);
                subTotal += lineItemDTO.TotalAmount;
            }
            //Each item's TaxAmount must be added to the GrandTotal because the tax amount is included in the rate if "RateIncludesTax" for an item is true. 
            transactionDTO.GrandTotal = subTotal + sourceEntity.AdditionalCharges1 + sourceEntity.AdditionalCharges2 + sourceEntity.AdditionalTaxes + sourceEntity.RoundOff;
            transactionDTO.DueDateTime = new DateTime(sourceEntity.DueDate);
            transactionDTO.TransactionDate = new DateTime(sourceEntity.TransactionDate);
            transactionDTO.ReceiptNo = sourceEntity.ReceiptNo;
            // The contact is flattened to "First Last", or an empty string when there is none.
            transactionDTO.Contact = sourceEntity.Contact != null ? sourceEntity.Contact.FirstName + " " + sourceEntity.Contact.LastName : "";
            double paidAmount = 0;
            if (sourceEntity.PaymentDetails != null)
            {
                foreach (PaymentDetail paymentDetail in sourceEntity.PaymentDetails)
                {
                    paidAmount += paymentDetail.Amount;
                }
            }
            // DueAmount is what remains after payments: a grand total of 190 with 150 paid leaves
            // 40, and an overpayment gives a negative value.
            transactionDTO.DueAmount = transactionDTO.GrandTotal - paidAmount;
            // This is the stored flag, not one derived from DueAmount.
            transactionDTO.Completed = sourceEntity.Completed;
            transactionDTO.GoogleTxnId = sourceEntity.GoogleTxnId;
            // Balance-sheet relevance is read from the category, which must be present.
            transactionDTO.IsBalanceSheetRelevant = sourceEntity.TransactionCategory.IsBalanceSheetRelevant;
            return transactionDTO;
        }
    }
}
