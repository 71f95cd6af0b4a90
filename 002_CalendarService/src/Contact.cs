/*
 * Persisted contact person: name, tax fields, two phones, email, a ContactType, notes, a company
 * name kept as plain text, web links and an Address.
 */
using System.ServiceModel;
using NHibernate;
using NHibernate.Cfg.MappingSchema;

namespace CalendarService
{
    internal class Contact : DataEntity
    {
        internal string FirstName { get; set; }
        internal string LastName { get; set; }
        internal string TIN { get; set; }
        internal string CST { get; set; }
        internal string PhonePrimary { get; set; }
        internal string PhoneSecondary { get; set; }
        internal string Email { get; set; }
        internal ContactType ContactType { get; set; }
        internal string Notes { get; set; }
        internal string Company { get; set; }
        internal string Url { get; set; }
        internal string Website { get; set; }
        internal string WebCalendar { get; set; }
        internal Address Address { get; set; }

        /// <summary>
        /// The internal parameterless constructor keeps creation of contacts inside this assembly.
        /// </summary>
        internal Contact() { }
    }
}
