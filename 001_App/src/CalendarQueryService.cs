/*
 * Fetches calendar day entries, reminder entries and month summaries from the contacts service for
 * the logged-in user. Each method opens its own channel through ContactsServiceProvider, sends its
 * dates in UTC and closes the channel before returning. The two day-view methods also turn every
 * returned start and end time back into local time.
 */
using System;
using System.Windows;
using log4net;

internal sealed class CalendarQueryService
{
    #region Static Methods

    public CalendarQueryService()
    {
    }

    static readonly ILog log = LogManager.GetLogger(ResourceStrings.rd(2130854467));

    /// <returns> CalendarData </returns>  
    internal static CalendarService.DTO.DayViewElementDTO[] GetCalendarDayView(CalendarService.Filter.CalendarDataFilter filter)
    {
        log.Info(ResourceStrings.rd(2130854484));
        IContactsService communicator = ContactsServiceProvider.CreateService();

        // Converts the caller's filter in place, so after the call its DateRangeStart and
        // DateRangeEnd hold UTC values. A null bound stays null and is passed on as is.
        if (filter.DateRangeStart != null)
        {
            filter.DateRangeStart = filter.DateRangeStart.Value.ToUniversalTime();
        }
        if (filter.DateRangeEnd != null)
        {
            filter.DateRangeEnd = filter.DateRangeEnd.Value.ToUniversalTime();
        }
        CalendarService.DTO.DayViewElementDTO[] output = communicator.GetCalendarData(filter, CurrentSession.GetCurrentUser());
        // An empty result skips the loop. DueDateStartTime is always converted, while a null
        // DueDateEndTime is left null.
        for (int item = 0; item < output.Length; item++)
        {
            output[item].DueDateStartTime = output[item].DueDateStartTime.ToLocalTime();
            if (output[item].DueDateEndTime != null)
            {
                output[item].DueDateEndTime = output[item].DueDateEndTime.Value.ToLocalTime();
            }
        }
        ContactsServiceProvider.CloseService(communicator);
        log.Info(ResourceStrings.rd(2130854458));
        return output;
    }

    /// <returns> ReminderData </returns>  
    internal static CalendarService.DTO.DayViewElementDTO[] GetReminderDayView(CalendarService.Filter.CalendarDataFilter filter)
    {
        log.Info(ResourceStrings.rd(2130854431));
        // Unlike GetCalendarDayView, this builds a fresh filter that carries only the converted
        // date range. The caller's filter keeps its local dates, and none of its other settings
        // reach GetReminderData.
        CalendarService.Filter.CalendarDataFilter temp = new CalendarService.Filter.CalendarDataFilter();
        IContactsService communicator;

        if (filter.DateRangeStart != null)
        {
            temp.DateRangeStart = filter.DateRangeStart.Value.ToUniversalTime();
        }
        if (filter.DateRangeEnd != null)
        {
            temp.DateRangeEnd = filter.DateRangeEnd.Value.ToUniversalTime();
        }
        communicator = ContactsServiceProvider.CreateService();
        CalendarService.DTO.DayViewElementDTO[] output = communicator.GetReminderData(temp, CurrentSession.GetCurrentUser());
        for (int item = 0; item < output.Length; item++)
        {
            output[item].DueDateStartTime = output[item].DueDateStartTime.ToLocalTime();
            if (output[item].DueDateEndTime != null)
            {
                output[item].DueDateEndTime = output[item].DueDateEndTime.Value.ToLocalTime();
            }
        }
        ContactsServiceProvider.CloseService(communicator);
        log.Info(ResourceStrings.rd(2130854598));
        return output;
    }

    /// <returns> MonthViewSummaries </returns>  
    internal static CalendarService.DTO.MonthViewSummary[] GetMonthViewSummaries(System.DateTime dateRangeStartSelctedDate, System.DateTime minDateSelectedDate, System.DateTime maxDateSelectedDate)
    {
        log.Info(ResourceStrings.rd(2130854572));
        // Local time minus UTC time, in ticks, sent with the UTC dates as the client's offset. At
        // UTC+02:00 this is 2 × 36,000,000,000 = 72,000,000,000 ticks, and west of UTC it is
        // negative.
        long ticksDifference = (DateTime.Now).Ticks - (DateTime.UtcNow).Ticks;
        IContactsService communicator = ContactsServiceProvider.CreateService();
        var monthAgendaViewData = communicator.GetMonthViewSummary(dateRangeStartSelctedDate.ToUniversalTime(),
            minDateSelectedDate.ToUniversalTime(), maxDateSelectedDate.ToUniversalTime(), ticksDifference, CurrentSession.GetCurrentUser());
        ContactsServiceProvider.CloseService(communicator);
        log.Info(ResourceStrings.rd(2130854547));
        return monthAgendaViewData;
    }

    #endregion
}
