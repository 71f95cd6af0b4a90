/*
 * Persisted profile of the company: name, logo path, website and web calendar links, phone
 * numbers, email, registration and tax numbers, an inline postal address with a Country reference,
 * and working hours start and end held as TimeSpan values, which is what the System import is for.
 */
using System;

namespace CalendarService
{
    internal class CompanyInfo : DataEntity
    {
        internal string Name { get; set; }
        internal string LogoImagePath { get; set; }
        internal string Website { get; set; }
        internal string WebCalendar { get; set; }
        internal string PhoneNumber { get; set; }
        internal string MobilePhone { get; set; }
        internal string Email { get; set; }
        internal string RegNumber { get; set; }
        internal string TIN { get; set; }
        internal string Line1 { get; set; }
        internal string Line2 { get; set; }
        internal string City { get; set; }
        internal string State { get; set; }
        internal Country Country { get; set; }
        internal string PostalCode { get; set; }
        internal TimeSpan WorkingHrsStart { get; set; }
        internal TimeSpan WorkingHrsEnd { get; set; }
    }
}
