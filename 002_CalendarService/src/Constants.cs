/*
 * Shared static values: user access levels and task status levels, each rising from lowest to
 * highest, plus text labels for transaction kinds.
 */
namespace CalendarService
{
    public class Constants
    {

        public static long NoAccessLevel = 0;
        public static long NormalUserLevel = 100;
        public static long PowerUserLevel = 500;
        public static long AdminUserLevel = 1000;

        /// <summary>
        /// Task levels rise with progress, from 100 for new to 1000 for closed.
        /// </summary>
        public static long TaskClosedLevel = 1000;
        public static long TaskCompletedLevel = 700;
        public static long TaskInProgressLevel = 500;
        public static long TaskNewLevel = 100;
        public static string income = "Income";
        public static string expense = "Expense";
        public static string product = "Product";
        public static string credit = "Credit";
    }
}
