/*
 * One numbered line holding an optional Item reference alongside its own name, description, rate,
 * unit-of-measure text, tax rate and tax code name, plus quantity, discount code, rate and amount,
 * and whether the rate includes tax.
 */
namespace CalendarService
{
    internal class LineItem
    {
        internal long Id { get; set; }
        internal long Line_Number { get; set; }
        internal Item Item { get; set; }
        internal string Name { get; set; }
        internal string Description { get; set; }
        internal double Rate { get; set; }
        internal double DiscountRate { get; set; }
        internal DiscountCode DiscountCode { get; set; }
        internal double Discount { get; set; }
        internal string UnitOfMeasure { get; set; }
        internal double Quantity { get; set; }
        internal double TaxRate { get; set; }
        internal bool RateIncludesTax { get; set; }
        internal string TaxCodeName { get; set; }

        /// <summary>
        /// Up to three sub-tax components, each a rate paired with its code name, held alongside
        /// the overall TaxRate and TaxCodeName.
        /// </summary>
        internal double SubTaxRate1 { get; set; }
        internal double SubTaxRate2 { get; set; }
        internal double SubTaxRate3 { get; set; }
        internal string SubTaxCodeName1 { get; set; }
        internal string SubTaxCodeName2 { get; set; }
        internal string SubTaxCodeName3 { get; set; }
    }

    
}
