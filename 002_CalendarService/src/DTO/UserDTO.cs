/*
 * Flat view of a user for lists, with role as a string, names, login name, email, primary phone,
 * web calendar and active flag.
 */
namespace CalendarService.DTO
{
    public class UserDTO
    {
        public long Id { get; set; }
        public string UserRole { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string UserName { get; set; }
        public string EmailId { get; set; }
        public string PhonePrimary { get; set; }
        public string WebCalendar { get; set; }
        public bool IsActive { get; set; }
    }
}
