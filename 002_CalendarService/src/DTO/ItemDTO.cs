/*
 * Describes one item with its names, rate and tax code, unit, discount code, bar code and stock
 * figures.
 */
namespace CalendarService.DTO
{
    public class ItemDTO
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public string ShortName { get; set; }
        public string Description { get; set; }
        public double Rate { get; set; }
        public ItemType ItemType { get; set; }
        public TaxCode TaxCode { get; set; }
        public bool RateIncludesTax { get; set; }
        public UnitOfMeasure UnitOfMeasure { get; set; }
        public bool IsActive { get; set; }
        public bool TrackInventory { get; set; }
        /// <summary>
        /// CurrentStock and StockUpdated are plain values; nothing in this class ties them to
        /// TrackInventory.
        /// </summary>
        public double CurrentStock { get; set; }
        public DiscountCode DiscountCode { get; set; }
        public bool StockUpdated { get; set; }
        public string BarCode { get; set; }
    }
}
