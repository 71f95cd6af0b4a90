using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using log4net;

/// <summary>
/// Singleton cache of day-view elements for the date range in DataFilter. It reloads or removes
/// entries when appointments or tasks change inside that range.
/// </summary>
internal sealed class AppState : CacheBase
{
    // running DayViewElementDTO collection for the view
    // to maintain state between posts/pages refreshes.
    private ObservableBulkList<CalendarService.DTO.DayViewElementDTO> _dayViews = new ObservableBulkList<CalendarService.DTO.DayViewElementDTO>();

    // Singleton setup
    private AppState() 
    {
        GetDayViews_Logger.Info(Locale.En.SUB_CreateInstance);
        
        // The shared filter starts with the user filter off. DataFilter is already created here
        // because its initializer comes before _inst.
        DataFilter.applyUserFilter = false;
        AppointmentService.GetInstance().AddRangeHandler(new EventHandler<DateRangeEventArgs>(clientSubscriptionService_AppointmentUpdateInfoEvent));
        TaskService.GetInstance().AddRangeHandler(new EventHandler<DateRangeEventArgs>(clientSubscriptionService_TaskUpdateInfoEvent));
        AppointmentService.GetInstance().AddRangeHandler(new EventHandler<EntityEventArgs>(clientSubscriptionService_AppointmentDeleteInfoEvent));
        TaskService.GetInstance().AddRangeHandler(new EventHandler<EntityEventArgs>(clientSubscriptionService_TaskDeleteInfoEvent));

        GetDayViews_Logger.Info(Locale.En.SUB_CreateInstance_Finish);
    }

    private static readonly ILog GetDayViews_Logger = LogManager.GetLogger("Data.DayViewInfo");

    /// <summary>
    /// The calender data filter for filtering time frame of calendar items returned
    /// </summary>
    public static CalendarService.Filter.CalendarDataFilter DataFilter = new CalendarService.Filter.CalendarDataFilter();

    // singleton object
    private static AppState _inst = new AppState();
    
    /// <summary>
    /// Returns the DayViewElementDTO collection
    /// </summary>
    /// <returns>Returns DayViewElementDTO collection</returns>
    internal ObservableBulkList<CalendarService.DTO.DayViewElementDTO> GetDayViewElements()
    {
        return _dayViews;
    }

    /// <summary>
    /// Returns singleton AppState object
    /// </summary>
    /// <returns>Returns AppState singleton object</returns>
    internal static AppState GetInstance()
    {
        return _inst;
    }

    /// <summary>
    /// Fetches day view data from the CalendarService in the background when the refresh interval has elapsed or a refresh is forced
    /// </summary>
    /// <param name="refresh">Indicates whether or not to refresh the collection from the database</param>
    internal void Refresh(bool refresh)
    {
        GetDayViews_Logger.Info(Locale.En.GetDayViews_GetDayViews);

        BackgroundWorker worker;

        DateTime now = DateTime.Now;
        if (now.Ticks - LastLoadTicks > RefreshInterval.Ticks || refresh)
        {
            try
            {
                System.Windows.Input.Mouse.OverrideCursor = Cursors.Wait;
                worker = new BackgroundWorker();
                worker.DoWork += new DoWorkEventHandler(GetDayViews);
                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(GetDayViews);
                worker.RunWorkerAsync();
                LastLoadTicks = DateTime.Now.Ticks;
            }
            catch
            {
                System.Windows.Input.Mouse.OverrideCursor = null;
                throw;
            }
        }

        GetDayViews_Logger.Info(Locale.En.GetDayViews_GetDayViews_Finish);
    }

    /// <summary>
    /// Clears the collection repository.
    /// </summary>
    internal void Reset()
    {
        // LastLoadTicks is kept, so after Reset only a forced refresh or an elapsed interval
        // reloads the list.
        GetDayViews_Logger.Info(Locale.En.SUB_RefreshAppointments);
        this._dayViews.Clear();
        GetDayViews_Logger.Info(Locale.En.SUB_RefreshAppointments_Finish);
    }

    #region EventListeners
    /// <summary>
    /// Reloads the day views when a changed task falls within the current date range.
    /// </summary>
    /// <param name="sender">object that generated the event</param>
    /// <param name="e">Provides the dates of the changed task.</param>
    private void clientSubscriptionService_TaskUpdateInfoEvent(object sender, DateRangeEventArgs e)
    {
        GetDayViews_Logger.Info(Locale.En.SUB_DayViewCreateOperation);
        // Reloads only when the task's start or end lies in range. A task spanning the whole range
        // with both ends outside does not trigger a reload.
        if (IsValidIdAndDateRange(e.GetStartDate()) || IsValidIdAndDateRange(e.GetEndDate()))
        {
            Refresh(true);
        }
        GetDayViews_Logger.Info(Locale.En.SUB_DayViewCreateOperation_Finish);
    }

    /// <summary>
    /// Removes a deleted task from the DayView repository when it falls within the current date range.
    /// </summary>
    /// <param name="sender">object that generated the event</param>
    /// <param name="e">Provides the id and dates of the deleted task.</param>
    private void clientSubscriptionService_TaskDeleteInfoEvent(object sender, EntityEventArgs e)
    {
        GetDayViews_Logger.Info(Locale.En.SUB_DayViewCreateOperationDue);
        // The element key is a fixed prefix followed by the task id, compared case-insensitively
        // with IdWithType. The appointment handler below uses a different prefix.
        string idWithType = Locale.En.GetDayViews_clientSN_DayViewCreateInfoEvent_IdWithType2 + e.GetSource();
        // Only the start date is checked for a deleted task.
        if (IsValidIdAndDateRange(e.GetStartDate()))
        {
            CalendarService.DTO.DayViewElementDTO dayViewRecord = null;
            foreach (CalendarService.DTO.DayViewElementDTO oDTO in _dayViews)
            {
                if (string.Compare(oDTO.IdWithType, idWithType, true) == 0)
                {
                    dayViewRecord = oDTO;
                }
            }
            if (dayViewRecord != null) _dayViews.Remove(dayViewRecord);
        }
        GetDayViews_Logger.Info(Locale.En.SUB_DayViewCreateOperationDue_IDChecked);
    }

    /// <summary>
    /// Reloads the day views when a changed appointment falls, before or after the change, within the current date range.
    /// </summary>
    /// <param name="sender">object that generated the event</param>
    /// <param name="e">Provides the dates of the changed appointment.</param>
    private void clientSubscriptionService_AppointmentUpdateInfoEvent(object sender, DateRangeEventArgs e)
    {
        GetDayViews_Logger.Info(Locale.En.GetDayViews_clientSN_AppointmentUpdateInfoEvent);
        // Both the previous and the new dates are checked, so an appointment moved out of the
        // range also triggers a reload that drops it.
        if (IsValidIdAndDateRange(e.GetPreviousStartDate()) || IsValidIdAndDateRange(e.GetStartDate()) ||
            IsValidIdAndDateRange(e.GetPreviousEndDate()) || IsValidIdAndDateRange(e.GetEndDate()))
        {
            Refresh(true);
        }
        GetDayViews_Logger.Info(Locale.En.GetDayViews_clientSN_AppointmentUpdateInfoEvent_Finish);
    }

    /// <summary>
    /// Removes a deleted appointment from the DayView repository when it falls within the current date range.
    /// </summary>
    /// <param name="sender">object that generated the event</param>
    /// <param name="e">Provides the id and dates of the deleted appointment.</param>
    private void clientSubscriptionService_AppointmentDeleteInfoEvent(object sender, EntityEventArgs e)
    {
        GetDayViews_Logger.Info(Locale.En.GetDayViews_clientSN_AppointmentUpdateInfoEvent_Remove);
        string idWithType = Locale.En.GetDayViews_clientSN_AppointmentUpdateInfoEvent_IdWithType + e.GetSource();
        if (IsValidIdAndDateRange(e.GetStartDate()) || IsValidIdAndDateRange(e.GetEndDate()))
        {
            CalendarService.DTO.DayViewElementDTO dayViewRecord = null;
            foreach (CalendarService.DTO.DayViewElementDTO oDTO in _dayViews)
            {
                if (string.Compare(oDTO.IdWithType, idWithType, true) == 0)
                {
                    dayViewRecord = oDTO;
                }
            }
            if (dayViewRecord != null) _dayViews.Remove(dayViewRecord);
        }
        GetDayViews_Logger.Info(Locale.En.GetDayViews_clientSN_AppointmentUpdateInfoEvent_Exists);
    }
    #endregion //EventListeners

    #region BackgroundThreads

    /// <summary>
    /// Performs background thread work acquiring DayViewElementDTO[].
    /// </summary>
    /// <param name="sender">object that generated the event</param>
    /// <param name="e">Provides the do work event handler data.</param>
    private void GetDayViews(object sender, DoWorkEventArgs e)
    {
        GetDayViews_Logger.Info(Locale.En.SUB_DayViewWorkerGetDayViews);

        // The service gets its own filter object carrying only these three fields, read from
        // DataFilter when the worker runs.
        CalendarService.Filter.CalendarDataFilter temp = new CalendarService.Filter.CalendarDataFilter();
        temp.applyUserFilter = DataFilter.applyUserFilter;
        temp.DateRangeStart = DataFilter.DateRangeStart;
        temp.DateRangeEnd = DataFilter.DateRangeEnd;
        e.Result = CalendarQueryService.GetCalendarDayView(temp);

        GetDayViews_Logger.Info(Locale.En.GetDayViews_GetDayViews_FinishUp);
    }

    /// <summary>
    /// Handles background worker's completed event and stores the received day views.
    /// </summary>
    /// <param name="sender">object that generated the event</param>
    /// <param name="e">Provides the RunWorkerCompletedEvent data</param>
    private void GetDayViews(object sender, RunWorkerCompletedEventArgs e)
    {
        GetDayViews_Logger.Info(Locale.En.SUB_CompletedWork);
        if (e != null && e.Error == null && e.Result != null)
        {
                ProcessDayViews(e.Result as CalendarService.DTO.DayViewElementDTO[]);
        }

        System.Windows.Input.Mouse.OverrideCursor = null;
        GetDayViews_Logger.Info(Locale.En.SUB_CompletedWork_Finish);
    }

    #endregion //BackgroundThreads

    #region HelperFunctions

    /// <summary>
    /// Clears the collection repository and builds the collection repository with new data.
    /// </summary>
    /// <param name="newDTOs">DayViewElementDTO array from the CalendarService</param>
    private void ProcessDayViews(CalendarService.DTO.DayViewElementDTO[] newDTOs)
    {
        GetDayViews_Logger.Info(Locale.En.SUB_PreByPassived);
        // The reset is always sent, even for an empty or null result, so the view also clears when
        // nothing is returned.
        _dayViews.SuspendNotifications();
        _dayViews.Clear();
        if (newDTOs != null)
        {
            foreach (var dto in newDTOs)
            {
                _dayViews.Add(dto);
            }
        }
        _dayViews.ResumeNotifications();
        _dayViews.NotifyReset();
        GetDayViews_Logger.Info(Locale.En.SUB_ProcessDayViews_Completed);
    }

    /// <summary>
    /// Checks if the date falls within the start and end date of the day view date range.
    /// </summary>
    /// <param name="opDate">The date to check</param>
    /// <returns><code>true</code> if the date falls within the start and end of the day view date range</returns>
    private bool IsValidIdAndDateRange(DateTime? opDate)
    {
        GetDayViews_Logger.Info(Locale.En.DayViewInfo_IsValidIdAndDateRange);
        bool result = false;

        // A null date is never in range.
        if (opDate.HasValue)
        {
            // Both ends are inclusive: a date equal to DateRangeStart or DateRangeEnd counts.
            if (DataFilter.DateRangeStart <= opDate && DataFilter.DateRangeEnd >= opDate)
            {
                result = true;
            }
        }
        GetDayViews_Logger.Info(Locale.En.DayViewInfo_IsValidIdAndDateRange_Finish);
        return result;
    }

    #endregion //HelperFunctions
}
