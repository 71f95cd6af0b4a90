/*
 * Holds one shared list of service items and reloads it on a BackgroundWorker. Refresh(bool)
 * throttles unforced calls by RefreshInterval, sets the wait cursor and starts the worker; DoWork
 * fetches from DataService, and the completion handler either logs the error or rebuilds _items,
 * then clears the cursor. This class subscribes to no service events, so it changes _items only in
 * Refresh and Clear.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using log4net;
using CalendarService.DTO;

internal sealed class ItemCache :
    CacheBase
{
    #region ======== Fields =========

    private static readonly ILog _log = LogManager.GetLogger(typeof(ItemCache));
    private static ItemCache _instance = new ItemCache();

    private ObservableBulkList<ItemDTO> _items = new ObservableBulkList<ItemDTO>();
    #endregion ======== Fields =========

    #region ======== Static Methods ========
    /// <summary>
    /// Returns the live list itself, so bindings see every later reload.
    /// </summary>
    internal ObservableBulkList<ItemDTO> Items()
    {
        return _items;
    }

    internal static ItemCache GetInstance()
    {
        return _instance;
    }
    #endregion ======== Static Methods ========

    #region ======== Instance Methods ========

    internal void Refresh(bool forceUpdate)
    {
        _log.Info("= transactionController Refresh() - called");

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

                // Stamped at launch, so the throttle interval runs from when the fetch started.
                LastLoadTicks = DateTime.Now.Ticks;
            }
            catch
            {
                Mouse.OverrideCursor = null;
                throw;
            }
        }

        _log.Info("= transactionController Refresh() - ended");
    }

    internal void Clear()
    {
        _log.Info("= Reset() - called");
        _items.Clear();
        // Zeroing the stamp means the next unforced Refresh is not held back by the previous load.
        LastLoadTicks = 0;
        _log.Info("= Reset() - ended");
    }

    private void Refresh(object sender, DoWorkEventArgs e)
    {
        _log.Info("= Refresh() (DoWork) - called");

        e.Result = DataService.FetchServiceItems();

        _log.Info("= Refresh() (DoWork) - eneded");
    }

    private void Refresh(object sender, RunWorkerCompletedEventArgs e)
    {
        _log.Info("= Refresh() (RunWorkerCompleted) - called");

        // Errors are logged and leave the current list in place; a result that is not an ItemDTO
        // array reaches Refresh(T) as null.
        if (e != null && e.Error != null)
        {
            _log.Error("= Refresh() (RunWorkerCompleted) - fetch failed", e.Error);
        }
        else if (e != null && e.Result != null)
        {
            Refresh(e.Result as ItemDTO[]);
        }
        Mouse.OverrideCursor = null;

        _log.Info("= Refresh() (RunWorkerCompleted) - ended");
    }

    private void Refresh(ItemDTO[] results)
    {
        _log.Info("= Refresh(T) - called");

        // Cleared and refilled item by item, without suspending notifications.
        _items.Clear();
        foreach (ItemDTO transactionSummary in results)
        {
            _items.Add(transactionSummary);
        }
        _log.Info("= Refresh(T) with results - ended");
    }
    #endregion ======== Instance Methods ========
}
