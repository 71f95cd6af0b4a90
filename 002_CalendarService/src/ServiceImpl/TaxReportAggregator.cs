/*
 * Totals tax per tax code for a report, merging entries that share a code name, compared
 * case-insensitively, and an identical rate. Group tax codes are split into their sub-codes, and
 * each sub-code receives a share of the tax in proportion to its rate. Callers add lines and
 * additional taxes, then read the totals from taxCodeList.
 */
using System;
using System.Collections.Generic;
using CalendarService.DTO;

namespace CalendarService.ServiceImpl
{
    /// <summary>
    /// One report row, holding the summed tax and summed taxable amount for one code name and rate.
    /// </summary>
    internal class TaxAggregate
    {
        internal string TaxCodeName { get; set; }
        internal double TaxRate { get; set; }
        internal double TotalTax { get; set; }
        internal double Amount { get; set; }
    }

    internal class TaxReportAggregator
    {
        internal List<TaxAggregate> taxCodeList = new List<TaxAggregate>();

        /// <summary>
        /// Uses a linear search, and rates must match exactly as doubles, so 5.0 and 5.0000001
        /// become separate rows. Only the first matching row receives the added totals.
        /// </summary>
        internal void addTaxCode(string codeName, double taxRate, double totalTax, double amount)
        {
            bool exists = false;
            foreach (TaxAggregate tax in taxCodeList)
            {
                if (String.Compare(tax.TaxCodeName, codeName, true) == 0 && tax.TaxRate == taxRate)
                {
                    tax.TotalTax += totalTax;
                    tax.Amount += amount;
                    exists = true;
                    break;
                }
            }

            if (!exists)
            {
                TaxAggregate newTax = new TaxAggregate();
                newTax.TaxCodeName = codeName;
                newTax.TaxRate = taxRate;
                newTax.TotalTax = totalTax;
                newTax.Amount = amount;
                taxCodeList.Add(newTax);
            }
        }

        internal void addTaxCodeGroup(LineItemDTO line)
        {
            double tax = 0;
            if (!String.IsNullOrWhiteSpace(line.SubTaxCodeName1))
            {
                // The sub-tax share is Tax × SubRate / TaxRate, so Tax 15, TaxRate 15 and
                // SubTaxRate1 5 give 5. Each sub-code is credited with the full line.Amount. A
                // TaxRate of 0 makes the double division yield infinity or NaN instead of
                // throwing.
                tax = line.Tax * line.SubTaxRate1 / line.TaxRate;
                addTaxCode(line.SubTaxCodeName1, line.SubTaxRate1, tax, line.Amount);
            }

            if (!String.IsNullOrWhiteSpace(line.SubTaxCodeName2))
            {
                tax = line.Tax * line.SubTaxRate2 / line.TaxRate;
                addTaxCode(line.SubTaxCodeName2, line.SubTaxRate2, tax, line.Amount);
            }

            if (!String.IsNullOrWhiteSpace(line.SubTaxCodeName3))
            {
                tax = line.Tax * line.SubTaxRate3 / line.TaxRate;
                addTaxCode(line.SubTaxCodeName3, line.SubTaxRate3, tax, line.Amount);
            }
        }

        internal void addAdditionalTaxCode(TransactionDetailDTO dto)
        {
            // For a group code, AdditionalTaxes is split by each member's share of the group rate,
            // and each member is credited with dto.SubTotal as its amount; a code without group
            // members is added whole.
            if (dto.AdditionalTaxCode != null && dto.AdditionalTaxCode.GroupTax != null && dto.AdditionalTaxCode.GroupTax.Count > 0)
            {
                foreach (TaxCode tax in dto.AdditionalTaxCode.GroupTax)
                {
                    addTaxCode(tax.CodeName, tax.TaxRate, dto.AdditionalTaxes * tax.TaxRate / dto.AdditionalTaxCode.TaxRate, dto.SubTotal);
                }
            }
            else if (dto.AdditionalTaxCode != null)
            {
                addTaxCode(dto.AdditionalTaxCode.CodeName, dto.AdditionalTaxCode.TaxRate, dto.AdditionalTaxes, dto.SubTotal);
            }
        }

    }
}
