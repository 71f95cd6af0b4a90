/*
 * Converts a tick count to the DateTime at midnight of the same day, dropping the time of day.
 */
namespace CalendarService.ServiceImpl
{
    using System;

    internal static class DateTimeHelper
    {
        public static DateTime getShortDate(long ticks) {

            DateTime date = new DateTime(ticks);

            return new DateTime(date.Year, date.Month, date.Day);
        }

    }
}
