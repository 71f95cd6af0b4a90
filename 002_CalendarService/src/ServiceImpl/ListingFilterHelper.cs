/*
 * Translates the listing filter DTOs into NHibernate criteria for appointment, task, transaction,
 * contact and calendar queries. Each method builds up to three partial criteria from the filter's
 * nullable fields: one for status or active flags, one for the user, contact or contact type, and
 * one for a date range. It then ANDs together those that are set, adding the date part last. Date
 * bounds are passed as DateTime.Ticks, so the date properties are compared as long tick counts.
 * Every method returns null when the filter sets nothing, so a null result means no restriction.
 */
using System.Linq;
using CalendarService.Filter;
using NHibernate.Criterion;

namespace CalendarService.ServiceImpl
{
    /// <summary>
    /// Stateless; each call builds fresh criterion objects through the PersistenceManager factory
    /// methods.
    /// </summary>
    internal static class ListingFilterHelper
    {
        /// <summary>
        /// Example: ShowOnlyActive true, userFilter u and only DateRangeStart s give
        /// And(DueDateTime greater than s.Ticks, And(IsActive = u's flag true, CreatedBy = u)).
        /// </summary>
        internal static AbstractCriterion getCriteriaForAppointment(AppointmentFilter filter)
        {
            AbstractCriterion criteria = null;

            AbstractCriterion statusShowOnlyFilter = null;

            // StatusFilter is matched by equality here, whereas the task method matches a list of
            // statuses with In.
            if (filter.StatusFilter != null && filter.ShowOnlyActive != null)
                statusShowOnlyFilter = PersistenceManager.BuildAndCriteria(PersistenceManager.BuildEqCriteria("Status", filter.StatusFilter), PersistenceManager.BuildEqCriteria("IsActive", filter.ShowOnlyActive));
            else if (filter.ShowOnlyActive != null)
                statusShowOnlyFilter = PersistenceManager.BuildEqCriteria("IsActive", filter.ShowOnlyActive);
            else if (filter.StatusFilter != null)
                statusShowOnlyFilter = PersistenceManager.BuildEqCriteria("Status", filter.StatusFilter);


            AbstractCriterion dateFilter = null;

            // When only one bound is given, only that bound is applied; with neither, no date
            // restriction is added.
            if (filter.DateRangeStart != null && filter.DateRangeEnd != null)
                dateFilter = PersistenceManager.BuildRangeCriteria("DueDateTime", filter.DateRangeStart.Value.Ticks, filter.DateRangeEnd.Value.Ticks);
            else if (filter.DateRangeStart != null)
                dateFilter = PersistenceManager.BuildGreaterThanCriteria("DueDateTime", filter.DateRangeStart.Value.Ticks);
            else if (filter.DateRangeEnd != null)
                dateFilter = PersistenceManager.BuildLowerThanCriteria("DueDateTime", filter.DateRangeEnd.Value.Ticks);


            AbstractCriterion userFilter = null;
            // IdList only widens the user filter, so rows whose Id is listed OR that userFilter
            // created both match; an IdList without a userFilter is ignored, and so is an empty
            // IdList.
            if (filter.IdList != null && filter.IdList.Count > 0 && filter.userFilter != null)
                userFilter = PersistenceManager.BuildOrCriteria(PersistenceManager.BuildInCriteria("Id", filter.IdList.ToArray()), PersistenceManager.BuildEqCriteria("CreatedBy", filter.userFilter));
            else if (filter.userFilter != null)
                userFilter = PersistenceManager.BuildEqCriteria("CreatedBy", filter.userFilter);


            if (statusShowOnlyFilter != null && userFilter != null)
                criteria = PersistenceManager.BuildAndCriteria(statusShowOnlyFilter, userFilter);
            else if (statusShowOnlyFilter != null)
                criteria = statusShowOnlyFilter;
            else if (userFilter != null)
                criteria = userFilter;

            // The date filter is ANDed on last, so it narrows whatever status and user combination
            // came before.
            if (dateFilter != null && criteria != null)
                criteria = PersistenceManager.BuildAndCriteria(dateFilter, criteria);
            else if (dateFilter != null)
                criteria = dateFilter;

            return criteria;
        }

        /// <summary>
        /// Example: StatusFilter [a,b], IncludeDeleted false and userFilter u give And(And(Status
        /// in [a,b], IsActive = true), AssignedTo = u or CreatedBy = u), with any date bound ANDed
        /// on last.
        /// </summary>
        internal static AbstractCriterion getCriteriaForTask(TaskFilter filter)
        {
            AbstractCriterion criteria = null;

            AbstractCriterion statusShowActiveFilter = null;



            // The operands are nullable bools; after the non-null check, !IncludeDeleted == true
            // holds exactly when IncludeDeleted is false, so inactive rows are excluded only on an
            // explicit false. With IncludeDeleted true or null, only the status list applies.
            if (filter.StatusFilter != null && filter.IncludeDeleted != null && !filter.IncludeDeleted == true)
                statusShowActiveFilter = PersistenceManager.BuildAndCriteria(PersistenceManager.BuildInCriteria("Status", filter.StatusFilter.ToArray()), PersistenceManager.BuildEqCriteria("IsActive", true));
            else if (filter.StatusFilter != null)
                statusShowActiveFilter = PersistenceManager.BuildInCriteria("Status", filter.StatusFilter.ToArray());
            else if (filter.IncludeDeleted != null && filter.IncludeDeleted == false)
                statusShowActiveFilter = PersistenceManager.BuildEqCriteria("IsActive", true);


            AbstractCriterion userFilter = null;
            // A task matches the user when it is either assigned to them or created by them.
            if (filter.userFilter != null)
                userFilter = PersistenceManager.BuildOrCriteria(PersistenceManager.BuildEqCriteria("AssignedTo", filter.userFilter), PersistenceManager.BuildEqCriteria("CreatedBy", filter.userFilter));


            AbstractCriterion dateFilter = null;
            if (filter.DateRangeStart != null && filter.DateRangeEnd != null)
                dateFilter = PersistenceManager.BuildRangeCriteria("DueDateTime", filter.DateRangeStart.Value.Ticks, filter.DateRangeEnd.Value.Ticks);
            else if (filter.DateRangeStart != null)
                dateFilter = PersistenceManager.BuildGreaterThanCriteria("DueDateTime", filter.DateRangeStart.Value.Ticks);
            else if (filter.DateRangeEnd != null)
                dateFilter = PersistenceManager.BuildLowerThanCriteria("DueDateTime", filter.DateRangeEnd.Value.Ticks);
            
            if (statusShowActiveFilter != null && userFilter != null)
                criteria = PersistenceManager.BuildAndCriteria(statusShowActiveFilter, userFilter);
            else if (statusShowActiveFilter != null)
                criteria = statusShowActiveFilter;
            else if (userFilter != null)
                criteria = userFilter;

            if (dateFilter != null && criteria != null)
                criteria = PersistenceManager.BuildAndCriteria(dateFilter, criteria);
            else if (dateFilter != null)
                criteria = dateFilter;

            return criteria;
        }

        /// <summary>
        /// Example: IncludeDeleted false, contactFilter c, userFilter u and both dates give
        /// And(And(And(Contact = c, IsActive = true), CreatedBy = u), TransactionDate in range).
        /// </summary>
        internal static AbstractCriterion getCriteriaForTransaction(TransactionFilter filter)
        {
            AbstractCriterion criteria = null;

            AbstractCriterion filter1 = null;



            // showOnlyDeleted wins over every other flag and selects IsActive false rows, with
            // contactFilter not applied in that branch. When IncludeDeleted is null and
            // showOnlyDeleted is false, no branch matches, so contactFilter is not applied either.
            if(filter.showOnlyDeleted)
            {
                filter1 = PersistenceManager.BuildEqCriteria("IsActive", false);
            }
            else if (filter.IncludeDeleted != null && filter.IncludeDeleted == false && filter.contactFilter != null)
                filter1 = PersistenceManager.BuildAndCriteria(PersistenceManager.BuildEqCriteria("Contact", filter.contactFilter), PersistenceManager.BuildEqCriteria("IsActive", true));
            else if (filter.IncludeDeleted != null && filter.IncludeDeleted == true && filter.contactFilter != null)
                filter1 = PersistenceManager.BuildEqCriteria("Contact", filter.contactFilter);
            else if (filter.IncludeDeleted != null && filter.IncludeDeleted == false && filter.contactFilter == null)
                filter1 = PersistenceManager.BuildEqCriteria("IsActive", true);


            AbstractCriterion userFilter = null;
            // Transactions match the user by CreatedBy only, while tasks also check AssignedTo.
            if (filter.userFilter != null)
                userFilter = PersistenceManager.BuildEqCriteria("CreatedBy", filter.userFilter);


            if (filter1 != null && userFilter != null)
                criteria = PersistenceManager.BuildAndCriteria(filter1, userFilter);
            else if (filter1 != null)
                criteria = filter1;
            else if (userFilter != null)
                criteria = userFilter;

            AbstractCriterion dateFilter = null;
            // The date range is on TransactionDate rather than DueDateTime.
            if (filter.DateRangeStart != null && filter.DateRangeEnd != null)
                dateFilter = PersistenceManager.BuildRangeCriteria("TransactionDate", filter.DateRangeStart.Value.Ticks, filter.DateRangeEnd.Value.Ticks);
            else if (filter.DateRangeStart != null)
                dateFilter = PersistenceManager.BuildGreaterThanCriteria("TransactionDate", filter.DateRangeStart.Value.Ticks);
            else if (filter.DateRangeEnd != null)
                dateFilter = PersistenceManager.BuildLowerThanCriteria("TransactionDate", filter.DateRangeEnd.Value.Ticks);

            // The operands are in the opposite order from the other methods, but the conjunction
            // is the same.
            if (dateFilter != null && criteria != null)
                criteria = PersistenceManager.BuildAndCriteria(criteria, dateFilter);
            else if (dateFilter != null)
                criteria = dateFilter;

            return criteria;
        }

        /// <summary>
        /// Only IncludeDeleted == false adds an active filter; true or null leaves inactive
        /// contacts in the result.
        /// </summary>
        internal static AbstractCriterion getCriteriaForContacts(ContactsFilter filter)
        {
            AbstractCriterion criteria = null;

            AbstractCriterion includeDeleteShowFilter = null;

            if (filter.IncludeDeleted != null && filter.IncludeDeleted == false)
                includeDeleteShowFilter = PersistenceManager.BuildEqCriteria("IsActive", true);


            AbstractCriterion contactTypeFilter = null;
            // typeFilter is compared by equality with ContactType.
            if (filter.typeFilter != null)
                contactTypeFilter = PersistenceManager.BuildEqCriteria("ContactType", filter.typeFilter);


            if (includeDeleteShowFilter != null && contactTypeFilter != null)
                criteria = PersistenceManager.BuildAndCriteria(contactTypeFilter, includeDeleteShowFilter);
            else if (includeDeleteShowFilter != null)
                criteria = includeDeleteShowFilter;
            else if (contactTypeFilter != null)
                criteria = contactTypeFilter;


            return criteria;
        }

        /// <summary>
        /// Unlike the appointment method, IdList is used without a userFilter and without a Count
        /// check, so a non-null but empty IdList still adds an In criterion on an empty array.
        /// </summary>
        internal static AbstractCriterion getCriteriaForCalendarData(CalendarDataFilter filter)
        {
            AbstractCriterion criteria = null;
            AbstractCriterion dateFilter = null;

            if (filter.DateRangeStart != null && filter.DateRangeEnd != null)
                dateFilter = PersistenceManager.BuildRangeCriteria("DueDateTime", filter.DateRangeStart.Value.Ticks, filter.DateRangeEnd.Value.Ticks);
            else if (filter.DateRangeStart != null)
                dateFilter = PersistenceManager.BuildGreaterThanCriteria("DueDateTime", filter.DateRangeStart.Value.Ticks);
            else if (filter.DateRangeEnd != null)
                dateFilter = PersistenceManager.BuildLowerThanCriteria("DueDateTime", filter.DateRangeEnd.Value.Ticks);


            // Example: IdList [1,2] with both dates gives And(Id in [1,2], DueDateTime in range);
            // a null IdList and no dates return null.
            if (filter.IdList != null && dateFilter != null)
                criteria = PersistenceManager.BuildAndCriteria(PersistenceManager.BuildInCriteria("Id", filter.IdList.ToArray()), dateFilter);
            else if (filter.IdList != null)
                criteria = PersistenceManager.BuildInCriteria("Id", filter.IdList.ToArray());
            else if (dateFilter != null)
                criteria = dateFilter;


            return criteria;
        }
    }
}
