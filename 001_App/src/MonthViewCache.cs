/*
 * Keeps per-day summaries for the month view in 31 observable buckets, bucket i holding entries
 * whose due day is i+1. Refresh(start, end, force) stores the requested range in fields that
 * DoWork passes to the query and that the change handlers reuse; the completion handler logs
 * errors or rebuilds the buckets. The constructor subscribes six handlers on the appointment, task
 * and data services, each forcing a reload with the stored range when a changed date is no later
 * than the stored end.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using CalendarService.DTO;
using log4net;

internal sealed class MonthViewCache:
    CacheBase
{
    private static readonly ILog _log = LogManager.GetLogger(typeof(MonthViewCache));
    private static MonthViewCache _instance = new MonthViewCache();

    /// <summary>
    /// Indexed by day of month minus one: a due date on the 31st lands at index 30. Days from
    /// different months in the range share a bucket.
    /// </summary>
    internal ObservableCollection<MonthViewSummary>[] MonthSummaries = new ObservableCollection<MonthViewSummary>[31];

    /// <summary>
    /// Null until the first Refresh passes the throttle; while the end is null IsInViewPort returns
    /// false, so handlers never reach .Value on an empty range.
    /// </summary>
    private DateTime? _dateRangeStart = null;
    private DateTime? _dateRangeEnd = null;

    private MonthViewCache()
    {
        for (int i = 0; i < MonthSummaries.Length; i++)
        {
           MonthSummaries[i] = new ObservableCollection<MonthViewSummary>();
        }

        AppointmentService.GetInstance().AddRangeHandler(new EventHandler<DateRangeEventArgs>(OnAppointmentChanged));
        TaskService.GetInstance().AddRangeHandler(new EventHandler<DateRangeEventArgs>(OnTaskChanged));
        DataService.GetInstance().AddRangeHandler(new EventHandler<DateRangeEventArgs>(OnTransactionChanged));

        AppointmentService.GetInstance().AddRangeHandler(new EventHandler<EntityEventArgs>(OnAppointmentChanged));
        TaskService.GetInstance().AddRangeHandler(new EventHandler<EntityEventArgs>(OnTaskChanged));
        DataService.GetInstance().AddRangeHandler(new EventHandler<EntityEventArgs>(OnTransactionChanged));
    }
    #region ======== Static Methods ========

    internal static MonthViewCache GetInstance()
    {
        return _instance;
    }

    /// <summary>
    /// Empties every bucket but keeps the stored range and load stamp, so handlers keep reacting
    /// and an unforced Refresh stays throttled.
    /// </summary>
    internal void Clear2()
    {
        _log.Info("MonthViewItemFactory - Reset()- called");

        for (int i = 0; i < MonthSummaries.Length; i++)
        {
            MonthSummaries[i].Clear();
        }

        _log.Info("MonthViewItemFactory - Reset() - ended");
    }

    #endregion ======== Static Methods ========

    #region ======== Instance Methods ========
    /// <summary>
    /// Reloads the month summaries for the given date range.
    /// </summary>
    /// <param name="dateRangeStart"></param>
    /// <param name="dateRangeEnd"></param>
    /// <param name="forceUpdate"></param>
    internal void Refresh(DateTime dateRangeStart, DateTime dateRangeEnd, bool forceUpdate)
    {
        _log.Info("MonthViewItemFactory - Refresh() - called");

        // Only allow for used updates every x seconds
        var tnow = DateTime.Now;
        if (tnow.Ticks - LastLoadTicks > RefreshInterval.Ticks || forceUpdate)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                // The range is saved only when the throttle lets the call through, so a skipped
                // call leaves the previous range for DoWork and the handlers.
                _dateRangeStart = dateRangeStart;
                _dateRangeEnd = dateRangeEnd;

                BackgroundWorker bw = new BackgroundWorker();

                bw.DoWork += new DoWorkEventHandler(Refresh);
                bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(Refresh);
                bw.RunWorkerAsync();

                LastLoadTicks = DateTime.Now.Ticks;
            }
            catch
            {
                Mouse.OverrideCursor = null;
                throw;
            }
        }

        _log.Info("MonthViewItemFactory - Refresh() - ended");
    }

    private void Refresh(object sender, DoWorkEventArgs e)
    {
        _log.Info("MonthViewItemFactory - Refresh() (DoWork) - called");

        // Reads the stored range on the worker thread; a Refresh that passes the throttle before
        // this runs replaces the range it will use.
        e.Result = CalendarQueryService.GetMonthViewSummaries(
            _dateRangeStart.Value,
            _dateRangeEnd.Value,
            DateTime.Today);

        _log.Info("MonthViewItemFactory - Refresh() (DoWork) - eneded");
    }

    private void Refresh(object sender, RunWorkerCompletedEventArgs e)
    {
        _log.Info("MonthViewItemFactory - Refresh() (RunWorkerCompleted) - called");

        // Errors are logged and leave the buckets as they were.
        if (e != null && e.Error != null)
        {
            _log.Error("MonthViewItemFactory - Refresh() (RunWorkerCompleted) - failed", e.Error);
        }
        else if (e != null && e.Result != null)
        {
            Refresh(e.Result as MonthViewSummary[]);
        }
        Mouse.OverrideCursor = null;

        _log.Info("MonthViewItemFactory - Refresh() (RunWorkerCompleted) - ended");
    }

    private void Refresh(MonthViewSummary[] results)
    {
        _log.Info("MonthViewItemFactory - Refresh(T) - called");

        // All buckets are emptied before results are placed, so a day absent from the results ends
        // up empty.
        for (int i = 0; i < MonthSummaries.Length; i++)
        {
            MonthSummaries[i].Clear();
        }

        foreach (MonthViewSummary summary in results)
        {
            bool added = false;
            // Within a day only one summary per EntityType is kept: the comparison is
            // case-sensitive, and a later match overwrites Count instead of adding. Two results
            // for the 5th of type "Task" with counts 2 then 3 leave one entry in bucket 4 with
            // Count 3.
            foreach (MonthViewSummary sm in MonthSummaries[summary.DueDateTimeValue.Day - 1])
            {
                if(String.Compare(sm.EntityType, summary.EntityType) == 0)
                {
                    sm.Count = summary.Count;
                    added = true;
                }
            }
            if(!added)
            {
                // The result object itself is stored, so a later match in the same call mutates
                // its Count.
                MonthSummaries[summary.DueDateTimeValue.Day - 1].Add(summary);
            }
        }

        _log.Info("MonthViewItemFactory - Refresh(T) with results - ended");
    }
    #endregion ======== Instance Methods ========

    #region ======== Event Handling ========

    private void OnTaskChanged(Object sender, DateRangeEventArgs args)
    {
        _log.Info("MonthViewItemFactory - OnDataChanged() - called");

        if (IsInViewPort(args.GetStartDate()) || IsInViewPort(args.GetEndDate()))
        {
            Refresh(_dateRangeStart.Value, _dateRangeEnd.Value, true);
        }

        _log.Info("MonthViewItemFactory - OnDataChanged() - ended");
    }

    private void OnTaskChanged(Object sender, EntityEventArgs args)
    {
        _log.Info("MonthViewItemFactory - OnDataChanged() - called");

        if (IsInViewPort(args.GetStartDate()))
        {
            Refresh(_dateRangeStart.Value, _dateRangeEnd.Value, true);
        }

        _log.Info("MonthViewItemFactory - OnDataChanged() - ended");
    }

    private bool IsInViewPort(DateTime? date)
    {
        bool ret = false;

        // Only the upper bound is checked: any date up to and including the stored end counts,
        // even one before the stored start, and a null date never does.
        if (date.HasValue && date <= _dateRangeEnd)
        {
            ret = true;
        }

        return ret;
    }

    private void OnAppointmentChanged(Object sender, DateRangeEventArgs args)
    {
        _log.Info("MonthViewItemFactory - OnDataChanged() - called");

        // Previous start and end are tested too, so an appointment moved out of the range still
        // triggers a reload.
        if (IsInViewPort(args.GetStartDate()) || IsInViewPort(args.GetPreviousStartDate()) ||
            IsInViewPort(args.GetEndDate()) || IsInViewPort(args.GetPreviousEndDate()))
        {
            Refresh(_dateRangeStart.Value, _dateRangeEnd.Value, true);
        }

        _log.Info("MonthViewItemFactory - OnDataChanged() - ended");
    }

    private void OnAppointmentChanged(Object sender, EntityEventArgs args)
    {
        _log.Info("MonthViewItemFactory - OnDataChanged() - called");

        if (IsInViewPort(args.GetStartDate()) || IsInViewPort(args.GetEndDate()))
        {
            Refresh(_dateRangeStart.Value, _dateRangeEnd.Value, true);
        }

        _log.Info("MonthViewItemFactory - OnDataChanged() - ended");
    }

    private void OnTransactionChanged(Object sender, DateRangeEventArgs args)
    {
        _log.Info("MonthViewItemFactory - OnDataChanged() - called");

        if (IsInViewPort(args.GetStartDate()) || IsInViewPort(args.GetEndDate()))
        {
            Refresh(_dateRangeStart.Value, _dateRangeEnd.Value, true);
        }

        _log.Info("MonthViewItemFactory - OnDataChanged() - ended");
    }

    private void OnTransactionChanged(Object sender, EntityEventArgs args)
    {
        _log.Info("MonthViewItemFactory - OnDataChanged() - called");

        // Entity events are tested on their start date only.
        if (IsInViewPort(args.GetStartDate()))
        {
            Refresh(_dateRangeStart.Value, _dateRangeEnd.Value, true);
        }

        _log.Info("MonthViewItemFactory - OnDataChanged() - ended");
    }
    #endregion ======== Event Handling ========
}
