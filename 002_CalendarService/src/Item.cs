/*
 * Public item record: display and printable names, a description, a rate with its ItemType,
 * TaxCode and UnitOfMeasure, whether the rate includes tax, stock tracking with current stock, an
 * optional DiscountCode, a bar code, and creation and modification times stored as longs. The
 * CreatedBy and LastModifiedBy users are internal, while the rest of the record is public.
 */
namespace CalendarService
{
    public class Item
    {
        public string Name { get; set; }
        public string PrintableName { get; set; }
        public string Description { get; set; }
        public double Rate { get; set; }
        public ItemType ItemType { get; set; }
        public TaxCode TaxCode { get; set; }
        public bool RateIncludesTax { get; set; }
        public UnitOfMeasure UnitOfMeasure { get; set; }
        public long Id { get; set; }
        internal User CreatedBy { get; set; }
        public long CreatedOn { get; set; }
        internal User LastModifiedBy { get; set; }
        public long LastModifiedOn { get; set; }
        public bool IsActive { get; set; }
        public bool TrackInventory { get; set; }
        public double CurrentStock { get; set; }

        public DiscountCode DiscountCode { get; set; }
        public string BarCode { get; set; }
    }
}
