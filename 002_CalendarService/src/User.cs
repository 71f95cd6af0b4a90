namespace CalendarService
{
    /// <summary>
    /// A person who logs in to the service. Stored in table User; the role's Level decides what
    /// the user may see and change.
    /// </summary>
    internal class User : DataEntity
    {
        internal string UserName { get; set; }
        internal string Password { get; set; }
        internal string FirstName { get; set; }
        internal string LastName { get; set; }
        internal string EmailId { get; set; }
        internal string WebCalendar { get; set; }
        internal string PhonePrimary { get; set; }
        internal string PhoneSecondary { get; set; }
        internal UserRole UserRole { get; set; }
        internal Address Address { get; set; }
    }
}
