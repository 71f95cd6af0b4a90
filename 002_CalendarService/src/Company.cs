/*
 * Persisted company record with a name, primary phone, website and an Address.
 */
namespace CalendarService
{
    internal class Company : DataEntity
    {
        internal long CompanyId { get; set; }
        internal string Name { get; set; }
        internal string PhonePrimary { get; set; }
        internal string Website { get; set; }
        internal Address Address { get; set; }
    }
}
