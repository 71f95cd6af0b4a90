/*
 * Keeps one shared list of reminder elements for the day view and reloads it off the UI thread.
 * The private constructor hooks four handlers onto the appointment and task services; each handler
 * tests changed dates against the static Filter's range and forces Refresh(bool). That starts a
 * BackgroundWorker whose DoWork moves the Filter range and queries reminders, and whose completion
 * rebuilds _items and restores the cursor. RemoveElement and Commit dismiss reminders through the
 * services and then drop entries from _items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Input;
using CalendarService.DTO;
using log4net;
using CalendarService.Filter;

internal sealed class DayViewCache:
    CacheBase
{
    private static readonly ILog _log = LogManager.GetLogger(typeof(DayViewCache));
    /// <summary>
    /// Created during type initialisation, so the service subscriptions in the constructor are made
    /// the first time any member of this class is used.
    /// </summary>
    private static DayViewCache _instance = new DayViewCache();

    /// <summary>
    /// Shared range filter: DoWork overwrites its dates on each reload and IsInViewPort reads them,
    /// so handlers test against the window of the last reload that ran.
    /// </summary>
    public static CalendarDataFilter Filter = new CalendarDataFilter();

    private ObservableBulkList<DayViewElementDTO> _items = new ObservableBulkList<DayViewElementDTO>();

    private TimeSpan _notificationWindow = new TimeSpan(0,1,0);

    private DayViewCache()
    {
        _log.Info("DayViewItemFactory() - called");
        AppointmentService.GetInstance().AddRangeHandler(new EventHandler<DateRangeEventArgs>(OnAppointmentChanged));
        TaskService.GetInstance().AddRangeHandler(new EventHandler<DateRangeEventArgs>(OnTaskChanged));

        AppointmentService.GetInstance().AddRangeHandler(new EventHandler<EntityEventArgs>(OnAppointmentChanged));
        TaskService.GetInstance().AddRangeHandler(new EventHandler<EntityEventArgs>(OnTaskChanged));
        _log.Info("DayViewItemFactory() - ended");
    }

    internal ObservableBulkList<DayViewElementDTO> Elements()
    {
        return _items;
    }

    private void SetCalendarItems(ObservableBulkList<DayViewElementDTO> value)
    {
    }

    internal static DayViewCache GetInstance()
    {
        return _instance;
    }

    #region ======== Instance Methods ========

    /// <summary>
    /// Unforced calls only proceed when more than RefreshInterval has passed since the last start,
    /// while the change handlers always pass true. The wait cursor is set here and cleared in the
    /// completion handler.
    /// </summary>
    internal void Refresh(bool forceUpdate)
    {
        _log.Info("DayViewItemFactory - Refresh() - called");
        // Only allow for used updates every x seconds
        var tnow = DateTime.Now;
        // Strict comparison: with a 30-second interval, an unforced call 30 s after the last start
        // is skipped and one at 31 s runs.
        if (tnow.Ticks - LastLoadTicks > RefreshInterval.Ticks || forceUpdate)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                BackgroundWorker bw = new BackgroundWorker();

                bw.DoWork += new DoWorkEventHandler(Refresh);
                bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(Refresh);
                bw.RunWorkerAsync();

                // Stamped when the worker is started, not when it finishes, so the throttle window
                // counts from the launch even if the query is slow or fails.
                LastLoadTicks = DateTime.Now.Ticks;
            }
            catch
            {
                // No completion handler will run to clear the wait cursor, so it is reset here
                // before the exception propagates.
                Mouse.OverrideCursor = null;
                throw;
            }
        }
        _log.Info("DayViewItemFactory - Refresh() - ended");
    }

    internal void Clear()
    {
        _log.Info("DayViewItemFactory - Reset() - called");
        _items.Clear();

        _log.Info("DayViewItemFactory - Reset() - ended");
    }

    private void OnTaskChanged(Object sender, DateRangeEventArgs args)
    {
        _log.Info("DayViewItemFactory - OnDataChanged() - called");

        // Tasks are checked on their current start and end only; the previous dates carried by
        // DateRangeEventArgs are not consulted here.
        if (IsInViewPort(args.GetStartDate()) ||  IsInViewPort(args.GetEndDate()))
        {
            Refresh(true);
        }
        _log.Info("DayViewItemFactory - OnDataChanged() - ended");
    }

    private void OnTaskChanged(Object sender, EntityEventArgs args)
    {
        _log.Info("DayViewItemFactory - OnDataChanged() - called");

        if (IsInViewPort(args.GetStartDate()))
        {
            Refresh(true);
        }
        _log.Info("DayViewItemFactory - OnDataChanged() - ended");
    }

    private bool IsInViewPort(DateTime? date)
    {
        _log.Info("DayViewItemFactory - IsInViewPort() - called");
        bool ret = false;

        // Both bounds are inclusive and a null date never matches: after a reload at 10:00 the
        // range is midnight to 10:15, so 10:15 counts and 10:16 does not.
        if (date.HasValue && date >= Filter.DateRangeStart && date <= Filter.DateRangeEnd)
        {
            ret = true;
        }

        _log.Info("DayViewItemFactory - IsInViewPort() - ended");
        return ret;
    }

    private void OnAppointmentChanged(Object sender, DateRangeEventArgs args)
    {
        _log.Info("DayViewItemFactory - OnDataChanged() - called");

        // Previous dates are tested too, so moving an appointment out of the window still reloads
        // the list to remove it.
        if (IsInViewPort(args.GetStartDate()) || IsInViewPort(args.GetPreviousStartDate()) ||
            IsInViewPort(args.GetEndDate()) || IsInViewPort(args.GetPreviousEndDate()))
        {
            Refresh(true);
        }
        _log.Info("DayViewItemFactory - OnDataChanged() - ended");
    }

    private void OnAppointmentChanged(Object sender, EntityEventArgs args)
    {
        _log.Info("DayViewItemFactory - OnDataChanged() - called");

        if (IsInViewPort(args.GetStartDate()) || IsInViewPort(args.GetEndDate()))
        {
            Refresh(true);
        }
        _log.Info("DayViewItemFactory - OnDataChanged() - ended");
    }

    private void Refresh(object sender, DoWorkEventArgs e)
    {
        _log.Info("DayViewItemFactory - Refresh();() (DoWork) - called");

        Filter.applyUserFilter = true;
        Filter.DateRangeStart = DateTime.Today;
        // The query window runs from midnight today to 15 minutes after the moment DoWork
        // executes, and it is written on the worker thread.
        Filter.DateRangeEnd = DateTime.Now.AddMinutes(15);

        e.Result = CalendarQueryService.GetReminderDayView(
           Filter);

        _log.Info("DayViewItemFactory - Refresh() (DoWork) - eneded");
    }

    private void Refresh(object sender, RunWorkerCompletedEventArgs e)
    {
        _log.Info("DayViewItemFactory - Refresh() (RunWorkerCompleted) - called");

        // A failed or null result leaves _items untouched, while the cursor is cleared in every
        // case. A result of another type becomes null through the as-cast and empties the list.
        if (e != null && e.Error == null && e.Result != null)
        {
            Refresh(e.Result as DayViewElementDTO[]);
        }
        Mouse.OverrideCursor = null;

        _log.Info("DayViewItemFactory - Refresh() (RunWorkerCompleted) - ended");
    }

    private void Refresh(DayViewElementDTO[] results)
    {
        _log.Info("DayViewItemFactory - Refresh(T) - called");
        _items.SuspendNotifications();
       _items.Clear();

        if (results != null)
        {
            foreach (DayViewElementDTO type in results)
            {
                _items.Add(type);
            }
        }

        _items.ResumeNotifications();
        // The reset is sent on every reload, so rows replaced by as many new ones are shown too.
        _items.NotifyReset();

        _log.Info("DayViewItemFactory - Refresh(T) with results - ended");
    }

    internal void RemoveElement(DayViewElementDTO item)
    {
        _log.Info("DayViewItemFactory - RemoveFromList() - called");
        if (item != null)
        {
            // Any element type other than Task is dismissed through the appointment service.
            if (item.ElementType == DayViewElementType.Task)
            {
                TaskService.DismissReminders(new long[] { item.Id });
            }
            else
            {
                AppointmentService.DismissReminders(new long[] { item.Id }); 
            }

            // Walks backwards so RemoveAt does not shift entries not yet visited; every entry
            // matching both Id and ElementType is removed, not only the first. The dismiss call
            // runs first, so if it throws the list is unchanged.
            for (int i = _items.Count - 1; i >= 0; i--)
            {
                if (_items[i].Id == item.Id && _items[i].ElementType == item.ElementType)
                {
                    ((System.Collections.IList)_items).RemoveAt(i);
                }
            }
        }

        _log.Info("DayViewItemFactory - RemoveFromList()  - ended");
    }

    internal void Commit()
    {
        _log.Info("DayViewItemFactory - ClearList() - called");

        List<long> eventIds = new List<long>();
        List<long> taskIds = new List<long>();

        foreach (DayViewElementDTO item in _items)
        {
            // Appointment ids are gathered in taskIds and dismissed through AppointmentService;
            // every other element type goes into eventIds and through TaskService.
            if (item.ElementType == DayViewElementType.Appointment)
            {
                taskIds.Add(item.Id);
            }
            else
            {
                eventIds.Add(item.Id);
            }
        }
        if (eventIds.Count > 0)
        {
            TaskService.DismissReminders(eventIds.ToArray());
        }

        if (taskIds.Count > 0)
        {
            AppointmentService.DismissReminders(taskIds.ToArray());
        }

        // Only the local list is emptied, after both service calls; a throw from either leaves
        // _items intact.
        _items.Clear(); 
        
        _log.Info("DayViewItemFactory - ClearList() - ended");
    }

    #endregion ======== Instance Methods ========

}
