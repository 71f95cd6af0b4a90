/*
 * Caches two task lists: current tasks, replaced on every reload, and archived tasks, which are
 * appended to. Refresh(bool) throttles unforced calls, starts a worker for all tasks and, when
 * App.AppSettings.GetDirty() returns true, a second worker for archived ones. The constructor
 * subscribes NotifyMe to task entity events, which removes the task whose id matches the event
 * source from the current list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using CalendarService.DTO;
using log4net;

internal sealed class TaskCache:
    CacheBase
{
    private static readonly ILog _log = LogManager.GetLogger(typeof(TaskCache));
    private static TaskCache _instance = new TaskCache();

    private ObservableBulkList<TaskDTO> _tasks = new ObservableBulkList<TaskDTO>();
    /// <summary>
    /// Returned by GetArchivedTasks; only Clear empties it, and RefreshOwned only adds to it.
    /// </summary>
    private ObservableBulkList<TaskDTO> _ownedTasks = new ObservableBulkList<TaskDTO>();

    #region ======== Static Methods ========

    private TaskCache()
    {
        TaskService.GetInstance().AddRangeHandler(new EventHandler<EntityEventArgs>(NotifyMe));
    }

    internal static TaskCache GetInstance()
    {
        return _instance;
    }

    /// <summary>
    /// GetTasks
    /// </summary>
    /// <returns>List of TaskDTO</returns>
    internal ObservableBulkList<TaskDTO> GetTasks()
    {
        return _tasks;
    }

    /// <summary>
    /// GetArchivedTasks
    /// </summary>
    /// <returns>List of TaskDTO</returns>
    internal ObservableBulkList<TaskDTO> GetArchivedTasks()
    {
        return _ownedTasks;
    }

    #endregion ======== Static Methods ========

    #region ======== Instance Methods ========

    internal void Refresh(bool forceUpdate)
    {
        _log.Info("taskController Refresh() - called");

        // Only allow for used updates every x seconds
        var tnow = DateTime.Now;
        if (tnow.Ticks - LastLoadTicks > RefreshInterval.Ticks || forceUpdate)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                BackgroundWorker bw = new BackgroundWorker();
                bw.DoWork += new DoWorkEventHandler(Refresh);
                bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(Refresh);
                bw.RunWorkerAsync();

                // Two workers can run at once and each completion clears the wait cursor, so the
                // cursor returns to normal when the first of them finishes.
                if (App.AppSettings.GetDirty())
                {
                    BackgroundWorker ownedb = new BackgroundWorker();
                    ownedb.DoWork += new DoWorkEventHandler(RefreshOwned);
                    ownedb.RunWorkerCompleted += new RunWorkerCompletedEventHandler(RefreshOwned);
                    ownedb.RunWorkerAsync();
                }

                LastLoadTicks = DateTime.Now.Ticks;
            }
            catch
            {
                Mouse.OverrideCursor = null;
                throw;
            }
        }
        _log.Info("taskController Refresh() - ended");
    }

    internal void RemoveTask(long id)
    {
        _log.Info("Reset() - called");
        TaskDTO itemToDelete = null;

        foreach (TaskDTO item in GetTasks())
        {
            if (item.Id == id)
            {
                itemToDelete = item;
                break;
            }
        }
        // Stops at the first match; if no task has the id, null is passed to Remove.
        GetTasks().Remove(itemToDelete);
        _log.Info("Reset() - ended");
    }

    internal void Clear()
    {
        _log.Info("= Reset() - called");
        _tasks.Clear();
        _ownedTasks.Clear();
        // Resetting the stamp lets the next unforced Refresh run regardless of the previous load.
        LastLoadTicks = 0;
        _log.Info("= Reset() - ended");
    }

    void NotifyMe(Object sender, EntityEventArgs args)
    {
        _log.Info("NotifyMe() - called");
        TaskDTO itemFound = null;
        foreach (TaskDTO item in _tasks)
        {
            // The source must be a boxed long or the unboxing cast throws; the loop has no break,
            // so with duplicate ids the last match is removed.
            if (item.Id == (long)args.GetSource())
            {
                itemFound = item;
            }
        }

        if (itemFound != null)
        {
            _tasks.Remove(itemFound);
        }
        _log.Info("NotifyMe() - ended");
    }

    private void Refresh(object sender, RunWorkerCompletedEventArgs e)
    {
        _log.Info("Refresh() (RunWorkerCompleted) - called");

        // Errors and null results are ignored without logging, leaving _tasks as it was.
        if (e != null && e.Error == null && e.Result != null)
        {
            Refresh(e.Result as TaskDTO[]);
        }
        Mouse.OverrideCursor = null;

        _log.Info("Refresh() (RunWorkerCompleted) - ended");
    }

    private void Refresh(object sender, DoWorkEventArgs e)
    {
        _log.Info("Refresh() (DoWork) - called");

        // Runs on the worker thread; an exception here surfaces as e.Error and is dropped by the
        // completion handler.
        e.Result = TaskService.GetAll();

        _log.Info("Refresh() (DoWork) - eneded");
    }

    private void Refresh(TaskDTO[] results)
    {
        _log.Info("Refresh(T) - called");   
        _tasks.SuspendNotifications();
        _tasks.Clear();

        foreach (TaskDTO task in results)
        {
            _tasks.Add(task);
        }

        _tasks.ResumeNotifications();
        _tasks.NotifyReset();
        _log.Info("Refresh(T) with results - ended");
    }

    private void RefreshOwned(object sender, RunWorkerCompletedEventArgs e)
    {
        _log.Info("RefreshOwned() (RunWorkerCompleted) - called");

        if (e.Error == null && e.Result != null)
        {
            // Appended, not replaced: each reload that passes the dirty check adds the archived
            // set again unless Clear ran in between.
            GetArchivedTasks().AddRange(e.Result as TaskDTO[]);
        }
        Mouse.OverrideCursor = null;

        _log.Info("RefreshOwned() (RunWorkerCompleted) - endede");
    }

    private void RefreshOwned(object sender, DoWorkEventArgs e)
    {
        _log.Info("RefreshOwned() (DoWork) - called");
        // On failure an error message is shown through the top-most window and e.Result stays
        // null, so the completion handler adds nothing.
        try
        {
            e.Result = TaskService.GetArchived();
        }
        catch
        {
            ((App.CurrentApp)App.CurrentApp.GetTopMostWindow()).ShowNoConnectionErrorMessage(Text.TaskDetail.TaskDetailSummaryWindow.CantConnectToService);
        }

        _log.Info("RefreshOwned() (DoWork) - ended");
    }

    #endregion ======== Instance Methods ========
}
