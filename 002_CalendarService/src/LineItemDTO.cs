/*
 * One priced line of a transaction: the item, quantity, rate, discount, tax and totals, plus up to
 * three sub-tax rates and names. All values are plain properties, and none of the amounts is
 * computed or checked against the others here.
 */
using CalendarService.DTO;

namespace CalendarService
{
    public class LineItemDTO
    {
        public long Id { get; set; }
        public long Line_Number { get; set; }
        public ItemDTO Item { get; set; }
        public string Description { get; set; }
        public string TaxCodeName { get; set; }
        public double Rate { get; set; }
        public double Quantity { get; set; }
        /// <summary>
        /// OriginalQuantity travels beside Quantity as a separate value; nothing here keeps the two
        /// equal.
        /// </summary>
        public double OriginalQuantity { get; set; }
        public string UnitOfMeasure { get; set; }
        public double DiscountRate { get; set; }
        public DiscountCode DiscountCode { get; set; }
        public double Discount { get; set; }
        public double Amount { get; set; }
        public double TaxRate { get; set; }
        /// <summary>
        /// A flag only; nothing in this class splits tax out of Rate.
        /// </summary>
        public bool RateIncludesTax { get; set; }
        public double Tax { get; set; }
        public double TotalAmount { get; set; }

        //For sub taxes        
        public double SubTaxRate1 { get; set; }
        public double SubTaxRate2 { get; set; }
        public double SubTaxRate3 { get; set; }
        public string SubTaxCodeName1 { get; set; }
        public string SubTaxCodeName2 { get; set; }
        public string SubTaxCodeName3 { get; set; }
    }
}
