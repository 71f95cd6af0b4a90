/*
 * Contact query options: whether deleted contacts are included, which stays null when unset, and a
 * contact type.
 */
namespace CalendarService.Filter
{
    public class ContactsFilter
    {
        private bool? includeDeleted;
        public bool? IncludeDeleted
        {
            get { return includeDeleted; }
            set { includeDeleted = value; }
        }

        public ContactType typeFilter { get; set; }
    }
}
