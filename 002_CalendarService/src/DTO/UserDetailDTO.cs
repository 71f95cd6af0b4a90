/*
 * Full editable user record with a typed role, password, both phone numbers, address and audit
 * fields.
 */
using System;

namespace CalendarService.DTO
{
    public class UserDetailDTO
    {
        public long Id { get; set; }
        public UserRole UserRole { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string EmailId { get; set; }
        public string WebCalendar { get; set; }
        public string PhonePrimary { get; set; }
        public string PhoneSecondary { get; set; }
        public AddressDTO Address { get; set; }
        public bool IsActive { get; set; }
        public DateTime LastModifiedOn { get; set; }
        /// <summary>
        /// This is itself a UserDetailDTO, so the type nests recursively; a chain of modifiers ends
        /// where this property is null.
        /// </summary>
        public UserDetailDTO LastModifiedBy { get; set; }
    }
}
