/*
 * Persisted postal address with street lines, city, state, postal code and a Country reference;
 * Company and Contact each hold one.
 */
namespace CalendarService
{
    internal class Address : DataEntity
    {
        internal long AddressId { get; set; }
        internal string Line1 { get; set; }
        internal string Line2 { get; set; }
        internal string City { get; set; }
        internal string State { get; set; }
        internal Country Country { get; set; }
        internal string PostalCode { get; set; }
    }
}
