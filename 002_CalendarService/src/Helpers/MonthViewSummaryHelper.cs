/*
 * Builds per-day counts for a calendar month view: appointments, tasks and open transactions due
 * in the visible range, plus overdue tasks and transactions pinned to today. The constructor loads
 * the requesting user and the income transaction type and keeps the range as tick values.
 * GetMonthViewSummary then runs its queries in a fixed order, and each one merges rows into the
 * shared summaryList, keyed by local date text plus a kind suffix. Users whose role level is at or
 * below Constants.NormalUserLevel see only their own items, and any higher level sees everyone's.
 * Each query is SQL text with the values formatted in, run through PersistenceManager.
 */
using CalendarService.DTO;
using CalendarService.ServiceImpl;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CalendarService.Helpers
{
    class MonthViewSummaryHelper
    {

        /// <summary>
        /// Set only when the Id lookup returns exactly one user; while it stays null, no query text
        /// is built.
        /// </summary>
        private User RequestedUser;
        /// <summary>
        /// Range bounds and the current instant as DateTime.Ticks, taken without the time-zone
        /// offset; the queries compare stored due values against them.
        /// </summary>
        private long StartDate, EndDate, Today;
        private DateTime TodayDT;
        /// <summary>
        /// Offset in ticks that is added to a stored due value before its date is taken, so days
        /// are counted after the shift.
        /// </summary>
        private long TimeZoneDiff;
        /// <summary>
        /// Set only when exactly one TransactionType has TypeName Constants.income. Rows matching
        /// its id count as income, and every other type counts as outgoing. Both transaction passes
        /// read its id for each row with a positive count.
        /// </summary>
        private TransactionType incomeType;

        /// <summary>
        /// Keys are the date as dd-MM-yyyy followed directly by a suffix: -App, -Task, -Overdue,
        /// inOverDue, outOverDue, inDues or outDues. There is one entry per day and kind, and rows
        /// merged into an existing key add to its Count, except the task overdue entry, which is
        /// assigned.
        /// </summary>
        private Dictionary<string, MonthViewSummary> summaryList = new Dictionary<string, MonthViewSummary>();

        /// <summary>
        /// TodayDT is today shifted by timeZoneDiff and is the day every overdue entry is filed
        /// under; Today itself stays unshifted for the SQL comparisons.
        /// </summary>
        internal MonthViewSummaryHelper(UserDetailDTO userDTO, DateTime startDate, DateTime endDate, DateTime today, long timeZoneDiff)
        {
            var results = PersistenceManager.getInstance().RetrieveEquals<User>("Id", userDTO.Id);
            if (results != null && results.Count == 1)
            {
                RequestedUser = results.ElementAt(0);
            }
            this.Today = today.Ticks;
            this.StartDate = startDate.Ticks;
            this.EndDate = endDate.Ticks;
            this.TimeZoneDiff = timeZoneDiff;
            this.TodayDT = DateTimeHelper.getShortDate(today.Ticks + timeZoneDiff);

            // Looked up by name once per helper and reused by both transaction passes.
            var typeIncome = PersistenceManager.getInstance().RetrieveEquals<TransactionType>("TypeName", Constants.income);
            if (typeIncome.Count == 1)
            {
                this.incomeType = typeIncome.ElementAt(0);
            }
        }

        /// <summary>
        /// Runs appointments, overdue, tasks and then transactions, all writing into summaryList.
        /// The list is not cleared, so a second call on the same instance adds every count again.
        /// </summary>
        internal Dictionary<string, MonthViewSummary> GetMonthViewSummary()
        {
            getAppointmentSummary();
            getOverdueSummary();
            getTaskSummary();
            getTransactionSummary();
            return summaryList;
        }

        
        /// <summary>
        /// Counts active appointments due from max(Today, StartDate) up to, but not including,
        /// max(EndDate, Today), so days before today are left out. Example: a range from the 1st to
        /// the 31st viewed on the 10th gives the 10th up to the 31st, while a range wholly in the
        /// past gives Today to Today, which matches nothing. Normal users count only rows whose Id
        /// appears in an AppointmentAssignment assigned to them.
        /// </summary>
        private void getAppointmentSummary()
        {
            StringBuilder queryStr = new StringBuilder();
            if (RequestedUser != null && RequestedUser.UserRole.Level <= Constants.NormalUserLevel)
            {
                queryStr.AppendFormat("SELECT 'Appointment' as EntityType, count(*) AS Count, DueDateTime FROM " +
                    "Appointment WHERE Id IN(Select Id FROM AppointmentAssignment WHERE AssignedTo='{0}') " +
                    " AND DueDateTime >='{1}' AND DueDateTime <'{2}' AND IsActive='1' Group BY DueDateTime Order BY DueDateTime",
                    RequestedUser.Id, Math.Max(this.Today, this.StartDate), Math.Max(this.EndDate, this.Today));
            }
            else if (RequestedUser != null)
            {
                queryStr.AppendFormat("SELECT 'Appointment' as EntityType, count(*) AS count, DueDateTime FROM " +
                    "Appointment WHERE DueDateTime >='{0}' AND DueDateTime <'{1}' AND IsActive='1' Group BY DueDateTime Order by DueDateTime",
                    Math.Max(this.Today, this.StartDate), Math.Max(this.EndDate, this.Today));
            }

            IList<MonthViewSummary> results = PersistenceManager.getInstance().ExecuteQueryMonthViewSummary(queryStr.ToString());

            foreach (MonthViewSummary item in results)
            {
                item.DueDateTimeValue = DateTimeHelper.getShortDate(item.DueDateTime + this.TimeZoneDiff);

                // Rows are grouped by exact tick value, so several can fall on one local day; they
                // are summed into the first stored row, so rows of 2 and 3 on the same day leave a
                // Count of 5.
                if (summaryList.ContainsKey(item.DueDateTimeValue.ToString("dd-MM-yyyy") + "-App"))
                {
                    MonthViewSummary oldSummAppt = summaryList[item.DueDateTimeValue.ToString("dd-MM-yyyy") + "-App"];
                    if (string.Compare(oldSummAppt.EntityType, item.EntityType) == 0)
                    {
                        oldSummAppt.Count = oldSummAppt.Count + item.Count;
                    }
                    else
                    {
                        summaryList[item.DueDateTimeValue.ToString("dd-MM-yyyy") + "-App"] = item;
                    }
                }
                else
                {
                    summaryList[item.DueDateTimeValue.ToString("dd-MM-yyyy") + "-App"] = item;
                }
            }
        }

        /// <summary>
        /// Counts overdue work and files it under today: uncompleted active transactions due before
        /// Today, grouped by type, and active tasks due before Today whose status level is below
        /// Constants.TaskCompletedLevel. Normal users see only transactions they created and tasks
        /// assigned to them.
        /// </summary>
        private void getOverdueSummary()
        {
            StringBuilder queryStr = new StringBuilder();
            StringBuilder taskQueryStr = new StringBuilder();

            if (RequestedUser != null && RequestedUser.UserRole.Level <= Constants.NormalUserLevel)
            {
                queryStr.AppendFormat("SELECT 'TaskOverDue' as EntityType, count(*) AS Count, TransactionType, DueDate as DueDateTime FROM " +
                    "T_Transaction WHERE DueDate <'{0}' AND Completed='0' AND IsActive='1' AND CreatedBy='{1}' " +
                    "GROUP By TransactionType",
                    this.Today, RequestedUser.Id);

                taskQueryStr.AppendFormat("SELECT 'TaskOverdue' as EntityType, count(*) AS Count, DueDateTime FROM " +
                   "Task WHERE AssignedTo='{0}' AND DueDateTime <'{1}' " +
                   "AND Status IN(SELECT StatusId FROM TaskStatus WHERE Level < {2}) AND IsActive='1'",
                   RequestedUser.Id, Today, Constants.TaskCompletedLevel);
            }
            else if (RequestedUser != null)
            {
                queryStr.AppendFormat("SELECT 'TaskOverDue' as EntityType, count(*) AS Count, TransactionType, DueDate as DueDateTime FROM " +
                    "T_Transaction WHERE DueDate <'{0}' AND Completed='0' AND IsActive='1' " +
                    "GROUP By TransactionType",
                    this.Today);

                taskQueryStr.AppendFormat("SELECT 'TaskOverDue' as EntityType, count(*) AS Count, DueDateTime FROM " +
                   "Task WHERE DueDateTime <'{0}'" +
                   " AND Status IN(SELECT StatusId FROM TaskStatus WHERE Level < {1}) AND IsActive='1'",
                   Today, Constants.TaskCompletedLevel);
            }

            // Overdue entries appear only when today lies inside the requested range, since they
            // are pinned to today's date; otherwise neither query runs.
            if (this.StartDate <= Today && Today <= EndDate)
            {
                MonthViewSummary taskOverdue = null;
                
                IList<MonthViewSummary> taskResults = PersistenceManager.getInstance().ExecuteQueryMonthViewSummary(taskQueryStr.ToString());
                // The task query has no GROUP BY, so its single row holds the total; it is kept
                // only when that total is positive.
                if (taskResults.Count > 0 && taskResults[0].Count > 0)
                {
                    taskResults[0].DueDateTime = this.Today;
                    taskResults[0].DueDateTimeValue = this.TodayDT;
                    taskOverdue = taskResults[0];
                }

                string transType = string.Empty;
               
                IList<MonthViewSummary> results = PersistenceManager.getInstance().ExecuteQueryTransactionSummary(queryStr.ToString());
                foreach (MonthViewSummary item in results)
                {
                    if (item.Count > 0)
                    {
                        if (item.TransactionType == this.incomeType.TransactionTypeId)
                        {
                            transType = "inOverDue";
                        }
                        else
                        {
                            transType = "outOverDue";
                        }

                        item.EntityType = transType;
                        item.DueDateTime = this.Today;
                        item.DueDateTimeValue = this.TodayDT;

                        // Several outgoing types map to the same outOverDue key, so their counts
                        // add up; for example, two non-income types with 4 and 1 overdue give
                        // outOverDue 5.
                        if (this.summaryList.ContainsKey(item.DueDateTimeValue.ToString("dd-MM-yyyy") + transType))
                        {
                            MonthViewSummary oldSummAppt = this.summaryList[item.DueDateTimeValue.ToString("dd-MM-yyyy") + transType];
                            oldSummAppt.Count += item.Count;
                        }
                        else
                        {
                            this.summaryList[item.DueDateTimeValue.ToString("dd-MM-yyyy") + transType] = item;
                        }
                    }
                }

                // The entry is assigned rather than added, so it replaces any earlier -Overdue
                // entry for today.
                if (taskOverdue != null && taskOverdue.Count > 0)
                {
                    this.summaryList[taskOverdue.DueDateTimeValue.ToString("dd-MM-yyyy") + "-Overdue"] = taskOverdue;
                }
            }
        }

        /// <summary>
        /// Uses the same window, filter and per-day merge as the appointment pass, over active
        /// tasks and with the -Task suffix; normal users see only tasks assigned to them.
        /// </summary>
        private void getTaskSummary()
        {
            StringBuilder queryStr = new StringBuilder();
            if (RequestedUser != null && RequestedUser.UserRole.Level <= Constants.NormalUserLevel)
            {
                queryStr.AppendFormat("SELECT 'Task' as EntityType, count(*) AS Count, DueDateTime FROM " +
                    "Task WHERE AssignedTo='{0}' AND DueDateTime >='{1}' AND DueDateTime <'{2}' AND IsActive='1' Group BY DueDateTime Order BY DueDateTime",
                    RequestedUser.Id, Math.Max(this.Today, this.StartDate), Math.Max(this.EndDate, this.Today));
            }
            else if (RequestedUser != null)
            {
                queryStr.AppendFormat("SELECT 'Task' as EntityType, count(*) AS Count, DueDateTime FROM Task WHERE DueDateTime >='{0}' AND DueDateTime <'{1}' AND IsActive='1' Group BY DueDateTime Order BY DueDateTime",
                    Math.Max(this.Today, this.StartDate), Math.Max(this.EndDate, this.Today));
            }
            IList<MonthViewSummary> results = PersistenceManager.getInstance().ExecuteQueryMonthViewSummary(queryStr.ToString());

            foreach (MonthViewSummary item in results)
            {
                item.DueDateTimeValue = DateTimeHelper.getShortDate(item.DueDateTime + this.TimeZoneDiff);
                if (summaryList.ContainsKey(item.DueDateTimeValue.ToString("dd-MM-yyyy") + "-Task"))
                {
                    MonthViewSummary oldSummaryTask = summaryList[item.DueDateTimeValue.ToString("dd-MM-yyyy") + "-Task"];
                    if (string.Compare(oldSummaryTask.EntityType, item.EntityType) == 0)
                    {
                        oldSummaryTask.Count = oldSummaryTask.Count + item.Count;
                    }
                    else
                    {
                        summaryList[item.DueDateTimeValue.ToString("dd-MM-yyyy") + "-Task"] = item;
                    }
                }
                else
                {
                    summaryList[item.DueDateTimeValue.ToString("dd-MM-yyyy") + "-Task"] = item;
                }
            }
        }

        /// <summary>
        /// Counts uncompleted active transactions due in the same window as the other passes, one
        /// row per type and due tick, and files them as inDues or outDues per local day. These keys
        /// differ from the overdue ones, so one day can hold both. Normal users see only
        /// transactions they created.
        /// </summary>
        private void getTransactionSummary()
        {
            StringBuilder queryStr = new StringBuilder();
            if (RequestedUser != null && RequestedUser.UserRole.Level <= Constants.NormalUserLevel)
            {
                queryStr.AppendFormat("SELECT 'Dues' as EntityType, count(*) AS Count, DueDate AS DueDateTime, TransactionType as TransactionType" +
                    " FROM T_Transaction WHERE CreatedBy='{0}'" +
                    " AND DueDate >='{1}' AND DueDate <'{2}' AND Completed='0' AND IsActive='1' Group BY TransactionType, DueDate Order BY TransactionType, DueDate",
                    RequestedUser.Id, Math.Max(this.Today, this.StartDate), Math.Max(this.EndDate, this.Today));
            }
            else if (RequestedUser != null)
            {
                queryStr.AppendFormat("SELECT 'Dues' as EntityType, count(*) AS Count, DueDate AS DueDateTime, TransactionType as TransactionType" +
                    " FROM T_Transaction WHERE DueDate >='{0}' AND DueDate <'{1}' AND Completed='0' AND IsActive='1' Group BY DueDate, TransactionType Order BY TransactionType, DueDate",
                    Math.Max(this.Today, this.StartDate), Math.Max(this.EndDate, this.Today));
                                                               
            }
            string transType = string.Empty;

            IList<MonthViewSummary> results = PersistenceManager.getInstance().ExecuteQueryTransactionSummary(queryStr.ToString());
            
            foreach (MonthViewSummary item in results)
            {
                // Rows with a zero count are skipped before they can touch summaryList.
                if (item.Count > 0)
                {
                    if (item.TransactionType == this.incomeType.TransactionTypeId)
                    {
                        transType = "inDues";
                    }
                    else
                    {
                        transType = "outDues";
                    }

                    item.EntityType = transType;
                    item.DueDateTimeValue = DateTimeHelper.getShortDate(item.DueDateTime + this.TimeZoneDiff);
                    // As with overdue rows, all outgoing types on one day share the outDues key,
                    // and their counts add up.
                    if (summaryList.ContainsKey(item.DueDateTimeValue.ToString("dd-MM-yyyy") + transType))
                    {
                        MonthViewSummary oldSummary = summaryList[item.DueDateTimeValue.ToString("dd-MM-yyyy") + transType];
                        if (string.Compare(oldSummary.EntityType, item.EntityType) == 0)
                        {
                            oldSummary.Count = oldSummary.Count + item.Count;
                        }
                        else
                        {
                            summaryList[item.DueDateTimeValue.ToString("dd-MM-yyyy") + transType] = item;
                        }
                    }
                    else
                    {
                        summaryList[item.DueDateTimeValue.ToString("dd-MM-yyyy") + transType] = item;
                    }
                }
            }
        }

        private void getDuesSummary()
        {
            StringBuilder queryStr = new StringBuilder();
            queryStr.AppendFormat("SELECT 'Dues' as EntityType, count(*) AS Count, DueDateTime FROM Dues WHERE DueDateTime >='{0}' AND DueDateTime <'{1}' Group BY DueDateTime Order BY DueDateTime",
                    Math.Max(this.Today, this.StartDate), Math.Max(this.EndDate, this.Today));

            IList<MonthViewSummary> results = PersistenceManager.getInstance().ExecuteQueryMonthViewSummary(queryStr.ToString());

            foreach (MonthViewSummary item in results)
            {
                if (item.Count > 0)
                {
                    item.DueDateTimeValue = DateTimeHelper.getShortDate(item.DueDateTime + this.TimeZoneDiff);
                    if (summaryList.ContainsKey(item.DueDateTimeValue.ToString("dd-MM-yyyy") + "-Dues"))
                    {
                        MonthViewSummary oldSummAppt = summaryList[item.DueDateTimeValue.ToString("dd-MM-yyyy") + "-Dues"];
                        if (string.Compare(oldSummAppt.EntityType, item.EntityType) == 0)
                        {
                            oldSummAppt.Count = oldSummAppt.Count + item.Count;
                        }
                        else
                        {
                            summaryList[item.DueDateTimeValue.ToString("dd-MM-yyyy") + "-Dues"] = item;
                        }
                    }
                    else
                    {
                        summaryList[item.DueDateTimeValue.ToString("dd-MM-yyyy") + "-Dues"] = item;
                    }
                }
            }
        }

    }
}
