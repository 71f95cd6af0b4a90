/*
 * Builds NHibernate criteria for report queries, and each method returns one AbstractCriterion.
 * Each method that takes a ReportFilter follows the same path. First it picks a date condition
 * from whichever of the start and end values are set. Then it adds an equality or membership
 * condition for each filter field that is set, ANDing each one onto what was built so far. Last it
 * adds fixed conditions such as IsActive being true. A local criteria variable starts as null so
 * the first condition becomes the base and later ones wrap it, and no state is kept between calls.
 */
namespace CalendarService.ServiceImpl
{
    using NHibernate.Criterion;

    using CalendarService.Filter;

    internal static class ReportFilterHelper
    {
        /// <summary>
        /// Combines the transaction date range, the creator and the active flag. With every filter
        /// field unset the result is only IsActive = true. The filter itself must not be null,
        /// since its properties are read without a check.
        /// </summary>
        internal static AbstractCriterion getTxnDateRangeCriteria(ReportFilter filter)
        {
            // Null means no condition has been built yet, and each later step checks it to decide
            // between starting the chain and ANDing onto it.
            AbstractCriterion criteria = null;

            if (filter.DateRangeStart != null && filter.DateRangeEnd != null)
            {
                // Both bounds are nullable DateTimes, read through Value only after the null
                // checks and passed as raw tick counts rather than DateTime values.
                criteria = PersistenceManager.BuildRangeCriteria("TransactionDate", filter.DateRangeStart.Value.Ticks, filter.DateRangeEnd.Value.Ticks);
            }
            else if (filter.DateRangeStart != null)
            {
                criteria = PersistenceManager.BuildGreaterThanCriteria("TransactionDate", filter.DateRangeStart.Value.Ticks);
            }
            else if (filter.DateRangeEnd != null)
            {
                // Reached only when the start is null and the end is set, so the query gets an
                // upper bound and no lower bound.
                criteria = PersistenceManager.BuildLowerThanCriteria("TransactionDate", filter.DateRangeEnd.Value.Ticks);
            }

            // The creator condition is ANDed after the date condition, or stands alone when no
            // date was given.
            if (filter.createdByFilter != null)
            {

                if (criteria == null)
                {
                    criteria = PersistenceManager.BuildEqCriteria("CreatedBy", filter.createdByFilter);
                }
                else {

                    // ANDing keeps the earlier condition as the left operand, so with a full range
                    // the tree becomes (date range AND creator).
                    criteria = PersistenceManager.BuildAndCriteria(criteria,
                        PersistenceManager.BuildEqCriteria("CreatedBy", filter.createdByFilter));
                }

            }

            // The active flag is added on both branches, so the returned criterion is never null.
            if (criteria == null)
            {
                criteria = PersistenceManager.BuildEqCriteria("IsActive", true);
            }
            else
            {

                criteria = PersistenceManager.BuildAndCriteria(criteria,
                    PersistenceManager.BuildEqCriteria("IsActive", true));
            }

            return criteria;
        }

        /// <summary>
        /// Extends the date, creator and active conditions with a transaction type match and a
        /// category id membership test. For example, with only typeFilter and CategoryFilter set,
        /// the result is ((type = id AND category in list) AND IsActive = true).
        /// </summary>
        internal static AbstractCriterion getTxnCategoryAndDateRangeCriteria(ReportFilter filter) {
            
            AbstractCriterion criteria = null;

            if (filter.DateRangeStart != null && filter.DateRangeEnd != null)
            {
                criteria = PersistenceManager.BuildRangeCriteria("TransactionDate", filter.DateRangeStart.Value.Ticks, filter.DateRangeEnd.Value.Ticks);
            }
            else if (filter.DateRangeStart != null)
            {
                criteria = PersistenceManager.BuildGreaterThanCriteria("TransactionDate", filter.DateRangeStart.Value.Ticks);
            }
            else if (filter.DateRangeEnd != null)
            {
                criteria = PersistenceManager.BuildLowerThanCriteria("TransactionDate", filter.DateRangeEnd.Value.Ticks);
            }



            // typeFilter is an object, and only its TransactionTypeId is compared, through the
            // TransactionType association path.
            if (filter.typeFilter != null) {

                if (criteria == null)
                {
                    criteria = PersistenceManager.BuildEqCriteria("TransactionType.TransactionTypeId", filter.typeFilter.TransactionTypeId);
                }
                else
                {

                    criteria = PersistenceManager.BuildAndCriteria(criteria,
                        PersistenceManager.BuildEqCriteria("TransactionType.TransactionTypeId", filter.typeFilter.TransactionTypeId));
                }
            
            }

            // Conditions are appended in a fixed order (date, type, creator, category), so each
            // one nests the previous chain as its left operand.
            if (filter.createdByFilter != null)
            {

                if (criteria == null)
                {
                    criteria = PersistenceManager.BuildEqCriteria("CreatedBy", filter.createdByFilter);
                }
                else
                {

                    criteria = PersistenceManager.BuildAndCriteria(criteria,
                        PersistenceManager.BuildEqCriteria("CreatedBy", filter.createdByFilter));
                }

            }

            if (filter.CategoryFilter != null)
            {

                if (criteria == null)
                {
                    // The category list is copied to an array for the In condition. A non-null
                    // list adds this condition even when it holds no ids.
                    criteria = PersistenceManager.BuildInCriteria("TransactionCategory.TransactionCategoryId", filter.CategoryFilter.ToArray());
                }
                else
                {

                    criteria = PersistenceManager.BuildAndCriteria(criteria,
                        PersistenceManager.BuildInCriteria("TransactionCategory.TransactionCategoryId", filter.CategoryFilter.ToArray()));
                }

            }

            if (criteria == null)
            {
                criteria = PersistenceManager.BuildEqCriteria("IsActive", true);
            }
            else
            {

                criteria = PersistenceManager.BuildAndCriteria(criteria,
                    PersistenceManager.BuildEqCriteria("IsActive", true));
            }

            return criteria;

        }

        /// <summary>
        /// Filters by DueDate instead of TransactionDate and limits results to rows whose Completed
        /// flag is false, with the same creator and active conditions.
        /// </summary>
        internal static AbstractCriterion getDueDateCriteria(ReportFilter filter) {

            AbstractCriterion criteria = null;

            if (filter.DateRangeStart != null && filter.DateRangeEnd != null)
            {
                criteria = PersistenceManager.BuildRangeCriteria("DueDate", filter.DateRangeStart.Value.Ticks, filter.DateRangeEnd.Value.Ticks);
            }
            else if (filter.DateRangeStart != null)
            {
                criteria = PersistenceManager.BuildGreaterThanCriteria("DueDate", filter.DateRangeStart.Value.Ticks);
            }
            else if (filter.DateRangeEnd != null)
            {
                criteria = PersistenceManager.BuildLowerThanCriteria("DueDate", filter.DateRangeEnd.Value.Ticks);
            }


            if (filter.createdByFilter != null)
            {

                if (criteria == null)
                {
                    criteria = PersistenceManager.BuildEqCriteria("CreatedBy", filter.createdByFilter);
                }
                else
                {

                    criteria = PersistenceManager.BuildAndCriteria(criteria,PersistenceManager.BuildEqCriteria("CreatedBy", filter.createdByFilter));
                }

            }

            // Completed = false is added on both branches, so it applies whether or not any date
            // or creator condition was set.
            if (criteria == null) {
                criteria = PersistenceManager.BuildAndCriteria(PersistenceManager.BuildEqCriteria("Completed", false),
              PersistenceManager.BuildEqCriteria("IsActive", true));
            }
            else { 
                criteria = PersistenceManager.BuildAndCriteria(criteria,
                      PersistenceManager.BuildEqCriteria("IsActive", true));
                // Completed = false becomes the left operand and wraps the chain built so far,
                // giving Completed = false AND ((date AND creator) AND IsActive = true).
                criteria = PersistenceManager.BuildAndCriteria(PersistenceManager.BuildEqCriteria("Completed", false),
                    criteria);
            }

            return criteria;
        }

        /// <summary>
        /// Builds the same date, creator and active conditions as getTxnDateRangeCriteria, plus a
        /// requirement that the Agent association is set.
        /// </summary>
        internal static AbstractCriterion getTxnWithAgentDateRangeCriteria(ReportFilter filter)
        {
            AbstractCriterion criteria = null;

            if (filter.DateRangeStart != null && filter.DateRangeEnd != null)
            {
                criteria = PersistenceManager.BuildRangeCriteria("TransactionDate", filter.DateRangeStart.Value.Ticks, filter.DateRangeEnd.Value.Ticks);
            }
            else if (filter.DateRangeStart != null)
            {
                criteria = PersistenceManager.BuildGreaterThanCriteria("TransactionDate", filter.DateRangeStart.Value.Ticks);
            }
            else if (filter.DateRangeEnd != null)
            {
                criteria = PersistenceManager.BuildLowerThanCriteria("TransactionDate", filter.DateRangeEnd.Value.Ticks);
            }

            if (filter.createdByFilter != null)
            {

                if (criteria == null)
                {
                    criteria = PersistenceManager.BuildEqCriteria("CreatedBy", filter.createdByFilter);
                }
                else
                {

                    criteria = PersistenceManager.BuildAndCriteria(criteria,
                        PersistenceManager.BuildEqCriteria("CreatedBy", filter.createdByFilter));
                }

            }

            if (criteria == null)
            {
                criteria = PersistenceManager.BuildEqCriteria("IsActive", true);
            }
            else
            {

                criteria = PersistenceManager.BuildAndCriteria(criteria,
                    PersistenceManager.BuildEqCriteria("IsActive", true));
            }

            // Applied unconditionally after the active flag, so rows without an agent are excluded
            // whatever the filter holds.
            criteria = PersistenceManager.BuildAndCriteria(criteria, PersistenceManager.BuildNotNullCriteria("Agent"));

            return criteria;
        }

        /// <summary>
        /// Matches active items of one item type by its id. It takes no ReportFilter, so no date or
        /// creator conditions apply.
        /// </summary>
        internal static AbstractCriterion getProductItemCriteria(long typeId)
        {
            AbstractCriterion criteria = PersistenceManager.BuildAndCriteria(PersistenceManager.BuildEqCriteria("ItemType.ItemTypeId", typeId),
                    PersistenceManager.BuildEqCriteria("IsActive", true));

            return criteria;
        }

        /// <summary>
        /// Builds the same conditions as getTxnCategoryAndDateRangeCriteria, then narrows the
        /// result by internal tax code.
        /// </summary>
        internal static AbstractCriterion getInternalTaxCriteria(ReportFilter filter)
        {
            AbstractCriterion criteria = null;

            if (filter.DateRangeStart != null && filter.DateRangeEnd != null)
            {
                criteria = PersistenceManager.BuildRangeCriteria("TransactionDate", filter.DateRangeStart.Value.Ticks, filter.DateRangeEnd.Value.Ticks);
            }
            else if (filter.DateRangeStart != null)
            {
                criteria = PersistenceManager.BuildGreaterThanCriteria("TransactionDate", filter.DateRangeStart.Value.Ticks);
            }
            else if (filter.DateRangeEnd != null)
            {
                criteria = PersistenceManager.BuildLowerThanCriteria("TransactionDate", filter.DateRangeEnd.Value.Ticks);
            }



            if (filter.typeFilter != null)
            {

                if (criteria == null)
                {
                    criteria = PersistenceManager.BuildEqCriteria("TransactionType.TransactionTypeId", filter.typeFilter.TransactionTypeId);
                }
                else
                {

                    criteria = PersistenceManager.BuildAndCriteria(criteria,
                        PersistenceManager.BuildEqCriteria("TransactionType.TransactionTypeId", filter.typeFilter.TransactionTypeId));
                }

            }

            if (filter.createdByFilter != null)
            {

                if (criteria == null)
                {
                    criteria = PersistenceManager.BuildEqCriteria("CreatedBy", filter.createdByFilter);
                }
                else
                {

                    criteria = PersistenceManager.BuildAndCriteria(criteria,
                        PersistenceManager.BuildEqCriteria("CreatedBy", filter.createdByFilter));
                }

            }

            if (filter.CategoryFilter != null)
            {

                if (criteria == null)
                {
                    criteria = PersistenceManager.BuildInCriteria("TransactionCategory.TransactionCategoryId", filter.CategoryFilter.ToArray());
                }
                else
                {

                    criteria = PersistenceManager.BuildAndCriteria(criteria,
                        PersistenceManager.BuildInCriteria("TransactionCategory.TransactionCategoryId", filter.CategoryFilter.ToArray()));
                }

            }

            if (criteria == null)
            {
                criteria = PersistenceManager.BuildEqCriteria("IsActive", true);
            }
            else
            {

                criteria = PersistenceManager.BuildAndCriteria(criteria,
                    PersistenceManager.BuildEqCriteria("IsActive", true));
            }

            // With no TaxFilter, any row that has an InternalTaxCode qualifies. With one, only
            // rows whose tax code id is in the list match.
            if (filter.TaxFilter == null)
            {

                criteria = PersistenceManager.BuildAndCriteria(criteria, PersistenceManager.BuildNotNullCriteria("InternalTaxCode"));
            }
            else {

                // The tax id list is copied to an array and matched through the InternalTaxCode
                // association. As with categories, a non-null list adds the condition even when
                // empty.
                criteria = PersistenceManager.BuildAndCriteria(criteria,
                    PersistenceManager.BuildInCriteria("InternalTaxCode.TaxCodeId", filter.TaxFilter.ToArray()));
            }
            

            return criteria;
        }

        /// <summary>
        /// Filters transactions by date range, creator and active flag, and optionally by a set of
        /// contact ids.
        /// </summary>
        internal static AbstractCriterion getContactCriteria(ReportFilter filter)
        {
            AbstractCriterion criteria = null;

            if (filter.DateRangeStart != null && filter.DateRangeEnd != null)
            {
                criteria = PersistenceManager.BuildRangeCriteria("TransactionDate", filter.DateRangeStart.Value.Ticks, filter.DateRangeEnd.Value.Ticks);
            }
            else if (filter.DateRangeStart != null)
            {
                criteria = PersistenceManager.BuildGreaterThanCriteria("TransactionDate", filter.DateRangeStart.Value.Ticks);
            }
            else if (filter.DateRangeEnd != null)
            {
                criteria = PersistenceManager.BuildLowerThanCriteria("TransactionDate", filter.DateRangeEnd.Value.Ticks);
            }

            if (filter.createdByFilter != null)
            {

                if (criteria == null)
                {
                    criteria = PersistenceManager.BuildEqCriteria("CreatedBy", filter.createdByFilter);
                }
                else
                {

                    criteria = PersistenceManager.BuildAndCriteria(criteria,
                        PersistenceManager.BuildEqCriteria("CreatedBy", filter.createdByFilter));
                }

            }

            if (criteria == null)
            {
                criteria = PersistenceManager.BuildEqCriteria("IsActive", true);
            }
            else
            {

                criteria = PersistenceManager.BuildAndCriteria(criteria,
                    PersistenceManager.BuildEqCriteria("IsActive", true));
            }

            // The contact test is joined last and placed on the left. When ContactsFilter is null
            // it is skipped entirely and contacts are not restricted.
            if (filter.ContactsFilter != null) {

                // Contact.Id is reached through the Contact association, and the id list is copied
                // to an array for the In condition.
                criteria = PersistenceManager.BuildAndCriteria(PersistenceManager.BuildInCriteria("Contact.Id", filter.ContactsFilter.ToArray()),
                    criteria);
            }

            return criteria;
        }

    }
}
