/*
 * Converts invoice lines between entity and DTO. The DTO direction computes the money fields from
 * quantity, rate, discount and tax rate, branching on whether the rate already includes tax, and
 * converts the nested item. The entity direction keeps the stored tax and discount snapshot for
 * existing lines (positive Line_Number). For new lines it takes the tax code and rate from the
 * item's current tax code, plus up to three sub-tax components filled in by setTaxDetails.
 */
using System;
using System.Linq;
using CalendarService.DTO;

namespace CalendarService.Converters
{
    static class LineItemConverter
    {
        /// <summary>
        /// The item is converted through ItemConverter, so sourceEntity.Item must be non-null.
        /// </summary>
        internal static LineItemDTO convertToDetailDTO(LineItem sourceEntity)
        {
            LineItemDTO lineItemDto = new LineItemDTO();
            lineItemDto.Id = sourceEntity.Id;
            lineItemDto.Line_Number = sourceEntity.Line_Number;
            lineItemDto.Description = sourceEntity.Description;
            lineItemDto.TaxCodeName = sourceEntity.TaxCodeName;
            lineItemDto.Item = ItemConverter.convertToDetailDTO(sourceEntity.Item);
            lineItemDto.Quantity = sourceEntity.Quantity;
            lineItemDto.UnitOfMeasure = sourceEntity.UnitOfMeasure;
            lineItemDto.OriginalQuantity = sourceEntity.Quantity;
            lineItemDto.Rate = sourceEntity.Rate;
            lineItemDto.TaxRate = sourceEntity.TaxRate;
            lineItemDto.RateIncludesTax = sourceEntity.RateIncludesTax;
            lineItemDto.SubTaxCodeName1 = sourceEntity.SubTaxCodeName1;
            lineItemDto.SubTaxCodeName2 = sourceEntity.SubTaxCodeName2;
            lineItemDto.SubTaxCodeName3 = sourceEntity.SubTaxCodeName3;
            lineItemDto.SubTaxRate1 = sourceEntity.SubTaxRate1;
            lineItemDto.SubTaxRate2 = sourceEntity.SubTaxRate2;
            lineItemDto.SubTaxRate3 = sourceEntity.SubTaxRate3;
            lineItemDto.DiscountCode = sourceEntity.DiscountCode;
            lineItemDto.DiscountRate = sourceEntity.DiscountRate;
            lineItemDto.Discount = sourceEntity.Discount;
            if (sourceEntity.RateIncludesTax)
            {
                // Tax-inclusive case: the gross Quantity*Rate-Discount is split back into net and
                // tax. Example: 2 × 59 with no discount at 18% gives gross 118, net 118/1.18 = 100
                // and tax 18.
                lineItemDto.Tax = sourceEntity.Quantity * sourceEntity.Rate - sourceEntity.Discount - ((sourceEntity.Quantity * sourceEntity.Rate) - sourceEntity.Discount) / (1 + (sourceEntity.TaxRate / 100));
                // Amount is the net part, gross minus tax, so Amount + Tax below equals the gross
                // again.
                lineItemDto.Amount = (sourceEntity.Quantity * sourceEntity.Rate) - sourceEntity.Discount - lineItemDto.Tax;

            }
            else
            {
                // Tax-exclusive case: 2 × 50 with discount 0 at 18% gives Amount 100 and Tax 18,
                // for a TotalAmount of 118.
                lineItemDto.Amount = (lineItemDto.Rate * lineItemDto.Quantity) - lineItemDto.Discount;
                lineItemDto.Tax = lineItemDto.Amount * lineItemDto.TaxRate / 100;

            }
            // In both branches TotalAmount is the tax-inclusive line total that
            // TransactionConverter sums into subtotals.
            lineItemDto.TotalAmount = lineItemDto.Amount + lineItemDto.Tax;
            return lineItemDto;
        }

        internal static LineItem convert(LineItemDTO sourceDto)
        {
            LineItem lineItem = new LineItem();
            // Existing lines keep their stored tax and discount values, so later changes to the
            // item's tax code do not alter them. New lines (Line_Number 0 or less) leave Id at its
            // initial value.
            if (sourceDto.Line_Number > 0)
            {
                lineItem.Id = sourceDto.Id;
                lineItem.TaxCodeName = sourceDto.TaxCodeName;
                lineItem.RateIncludesTax = sourceDto.RateIncludesTax;
                lineItem.TaxRate = sourceDto.TaxRate;
                lineItem.SubTaxRate1 =  sourceDto.SubTaxRate1;
                lineItem.SubTaxRate2 =  sourceDto.SubTaxRate2;
                lineItem.SubTaxRate3 =  sourceDto.SubTaxRate3;
                lineItem.SubTaxCodeName1 = sourceDto.SubTaxCodeName1;
                lineItem.SubTaxCodeName2 = sourceDto.SubTaxCodeName2;
                lineItem.SubTaxCodeName3 = sourceDto.SubTaxCodeName3;
                lineItem.DiscountCode = sourceDto.DiscountCode;
                lineItem.DiscountRate = sourceDto.DiscountRate;
                lineItem.Discount = sourceDto.Discount;
            }
            else
            {
                // For a new line, the discount rate and code are copied only when a code is set.
                if (sourceDto.DiscountCode != null)
                {
                    lineItem.DiscountRate = sourceDto.DiscountRate;
                    lineItem.DiscountCode = sourceDto.DiscountCode;

                }
                // For new lines, the item and its TaxCode must be non-null because both are
                // dereferenced here.
                lineItem.TaxCodeName = sourceDto.Item.TaxCode.CodeName;
                lineItem.RateIncludesTax = sourceDto.Item.RateIncludesTax;
                lineItem.TaxRate = sourceDto.Item.TaxCode.TaxRate;
                if (sourceDto.Item.TaxCode.GroupTax != null && sourceDto.Item.TaxCode.GroupTax.Count > 0)
                {
                    // At most three group members are recorded: a four-member group fills slots 1
                    // to 3 and drops the fourth, while the summed TaxRate above still reflects
                    // whatever the code carries.
                    for (int iCnt = 0; iCnt < Math.Min(3, sourceDto.Item.TaxCode.GroupTax.Count); iCnt++)
                    {
                        setTaxDetails(iCnt, lineItem, sourceDto.Item.TaxCode.GroupTax[iCnt]);
                    }
                }
            }
            lineItem.Description = sourceDto.Description;
            lineItem.Item = ItemConverter.convert(sourceDto.Item);
            lineItem.Quantity = sourceDto.Quantity;
            lineItem.UnitOfMeasure = sourceDto.UnitOfMeasure;
            lineItem.Rate = sourceDto.Rate;
            // Discount is written after both branches, so the new-line path also stores the
            // client's discount amount.
            lineItem.Discount = sourceDto.Discount;
            return lineItem;
        }
        /// <summary>
        /// Maps a zero-based group index to the matching numbered sub-tax slot, so index 0 fills
        /// SubTaxRate1 and SubTaxCodeName1; indexes above 2 change nothing.
        /// </summary>
        private static void setTaxDetails(int i, LineItem entity, TaxCode taxGroup)
        {
            switch (i)
            {
                case 0:
                    entity.SubTaxRate1 = taxGroup.TaxRate;
                    entity.SubTaxCodeName1 = taxGroup.CodeName;
                    break;
                case 1:
                    entity.SubTaxRate2 = taxGroup.TaxRate;
                    entity.SubTaxCodeName2 = taxGroup.CodeName;
                    break;
                case 2:
                    entity.SubTaxRate3 = taxGroup.TaxRate;
                    entity.SubTaxCodeName3 = taxGroup.CodeName;
                    break;
            }
        }
    }
}
