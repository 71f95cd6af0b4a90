/*
 * Holds one shared list of transactions keyed by Guid and reloads it on a BackgroundWorker,
 * throttled by RefreshInterval unless forced. The constructor subscribes DeleteMe to data-service
 * entity events, so each such event drops the transaction whose Id equals the event source.
 * FindTransactionType and FindItemType do not use the list; they query the data service on each
 * call and return the first type whose name matches case-insensitively, or null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using CalendarService.DTO;
using log4net;
using CalendarService;

internal sealed class TransactionCache:
    CacheBase
{
    private static readonly ILog _log = LogManager.GetLogger(typeof(TransactionCache));
    private static TransactionCache _instance = new TransactionCache();

    private ObservableBulkList<TransactionDTO> _transactions = new ObservableBulkList<TransactionDTO>();

    private TransactionCache()
    {
        // Every entity event from the data service is treated as a deletion of the matching
        // transaction.
        DataService.GetInstance().AddRangeHandler(new EventHandler<EntityEventArgs>(DeleteMe));
    }

    #region ======== Static Methods ========

    internal ObservableBulkList<TransactionDTO> GetTransactions()
    {
        return _transactions;
    }

    internal static TransactionCache GetInstance()
    {
        return _instance;
    }

    #endregion ======== Static Methods ========

    #region ======== Instance Methods ========
    internal void Refresh(bool forceUpdate)
    {
        _log.Info("transactionController Refresh() - called");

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

                LastLoadTicks = DateTime.Now.Ticks;
            }
            catch
            {
                Mouse.OverrideCursor = null;
                throw;
            }
        }

        _log.Info("transactionController Refresh() - ended");
    }

    internal void RemoveTransaction(Guid id)
    {
        _log.Info("Reset() - called");
        TransactionDTO itemToDelete = null;

        foreach (TransactionDTO item in GetTransactions())
        {
            if (item.Id == id)
            {
                itemToDelete = item;
                break;
            }
        }
        // Stops at the first matching Id; with no match, null is passed to Remove.
        GetTransactions().Remove(itemToDelete);

        _log.Info("Reset() - ended");
    }

    internal TransactionType FindTransactionType(string name)
    {
        _log.Info("GetTransactionTypeByName() - called");
        TransactionType ret = null;

        // The type list is fetched from the service on every call and searched linearly.
        foreach (TransactionType tt in DataService.GetTransactionTypes(false))
        {
            // Case-insensitive: "Sale" matches a type named "SALE", and the first match wins.
            if (String.Compare(name, tt.TypeName, true) == 0)
            {
                ret = tt;
                break;
            }
        }

        _log.Info("GetTransactionTypeByName() - ended");

        return ret;
    }

    internal ItemType FindItemType(string name)
    {
        _log.Info("GetItemTypeByName() - called");
        ItemType ret = null;

        foreach (ItemType tt in DataService.GetAllItemTypeList(false))
        {
            if (String.Compare(name, tt.TypeName, true) == 0)
            {
                ret = tt;
                break;
            }
        }
        _log.Info("GetItemTypeByName() - ended");

        return ret;
    }


    internal void Clear()
    {
        _log.Info("Reset() - called");
        _transactions.Clear();
        // Zeroing the stamp lets the next unforced Refresh run immediately.
        LastLoadTicks = 0;
        _log.Info("Reset() - ended");
    }

    void DeleteMe(Object sender, EntityEventArgs args)
    {
        _log.Info("DeleteMe() - called");

        TransactionDTO itemFound = null;
        foreach (TransactionDTO item in _transactions)
        {
            // The source must be a boxed Guid or the unboxing cast throws; without a break, the
            // last matching entry is the one removed.
            if (item.Id == (Guid)args.GetSource())
            {
                itemFound = item;
            }
        }

        if (itemFound != null)
        {
            _transactions.Remove(itemFound);
        }
        _log.Info("DeleteMe() - ended");
    }

    private void Refresh(object sender, DoWorkEventArgs e)
    {
        _log.Info("Refresh() (DoWork) - called");

        e.Result = DataService.GetAllTransactions();

        _log.Info("Refresh() (DoWork) - eneded");
    }

    private void Refresh(object sender, RunWorkerCompletedEventArgs e)
    {
        _log.Info("Refresh() (RunWorkerCompleted) - called");

        // A failed load or a null result keeps the current list; errors are not logged here.
        if (e != null && e.Error == null && e.Result != null)
        {
            Refresh(e.Result as TransactionDTO[]);
        }
        Mouse.OverrideCursor = null;

        _log.Info("Refresh() (RunWorkerCompleted) - ended");
    }

    private void Refresh(TransactionDTO[] results)
    {
        _log.Info("Refresh(T) - called");

        // Rebuilt under suspended notifications with one NotifyReset at the end, the same pattern
        // as the task and day-view lists.
        _transactions.SuspendNotifications();
        _transactions.Clear();

        foreach (TransactionDTO transaction in results)
        {
            _transactions.Add(transaction);
        }

        _transactions.ResumeNotifications();
        _transactions.NotifyReset();
        _log.Info("Refresh(T) with results - ended");
    }

    #endregion ======== Instance Methods ========
}
