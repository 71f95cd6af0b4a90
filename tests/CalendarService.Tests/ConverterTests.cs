/*
 * Checks LineItemConverter both ways: a stored line converted to its detail DTO and back keeps its
 * fields, and the DTO's totals handle a rate that excludes tax and one that includes it. No
 * database is used.
 */
using CalendarService.Converters;
using Xunit;

namespace CalendarService.Tests
{
    public class ConverterTests
    {
        /// <summary>
        /// Both variants come to the same net amount. Exclusive: 2 × 50 = 100 net, 18 tax, 118
        /// total. Inclusive: 2 × 59 = 118 gross, and 118 / 1.18 = 100 net with 18 tax.
        /// </summary>
        private static LineItem StoredLine(bool rateIncludesTax)
        {
            return new LineItem
            {
                Id = 7, Line_Number = 1, Quantity = 2, Rate = rateIncludesTax ? 59 : 50, TaxRate = 18,
                RateIncludesTax = rateIncludesTax, UnitOfMeasure = "kg",
                Item = new Item { Id = 3, Name = "Flour", TaxCode = new TaxCode { CodeName = "VAT", TaxRate = 18 } }
            };
        }

        [Fact]
        public void StoredLineReadAndSavedAgainKeepsItsUnitAndIdentity()
        {
            LineItem again = LineItemConverter.convert(LineItemConverter.convertToDetailDTO(StoredLine(false)));

            Assert.Equal("kg", again.UnitOfMeasure);
            Assert.Equal(7, again.Id);
            Assert.Equal(2, again.Quantity);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void LineTotalsAddTaxOnTopOrBackItOut(bool rateIncludesTax)
        {
            var dto = LineItemConverter.convertToDetailDTO(StoredLine(rateIncludesTax));

            // The precision of 6 decimal places allows for floating-point rounding when tax is
            // backed out of the gross amount.
            Assert.Equal(100, dto.Amount, 6);
            Assert.Equal(18, dto.Tax, 6);
            Assert.Equal(118, dto.TotalAmount, 6);
        }
    }
}
