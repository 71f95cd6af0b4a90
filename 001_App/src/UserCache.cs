/*
 * Holds the shared user list used for display and for the user-name check. Refresh(bool) throttles
 * unforced calls, then fetches all users on a BackgroundWorker and rebuilds the collection on
 * completion. It subscribes to no service events, so the list only changes through Refresh, Clear,
 * RemoveUser or callers of GetUsers.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using log4net;
using CalendarService.DTO;
using CalendarService;

internal sealed class UserCache :
    CacheBase
{
    private static readonly ILog _log = LogManager.GetLogger(typeof(UserCache));
    private static UserCache _instance = new UserCache();

    /// <summary>
    /// A plain ObservableCollection, so each Clear and Add in Refresh(T) raises its own change
    /// notification.
    /// </summary>
    private ObservableCollection<UserDTO> _items = new ObservableCollection<UserDTO>();

    internal ObservableCollection<UserDTO> GetUsers()
    {
        return _items;
    }

    internal static UserCache GetInstance()
    {
        return _instance;
    }

    #region ======== Instance Methods ========
    internal void Refresh(bool forceUpdate)
    {
        _log.Info("UserItemFactory - Refresh() - called");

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
        _log.Info("UserItemFactory - Refresh() - ended");
    }

    internal void Clear()
    {
        _log.Info("UserItemFactory - Reset() - called");
        _items.Clear();
        // Zeroing the stamp lets the next unforced Refresh run at once.
        LastLoadTicks = 0;

        _log.Info("UserItemFactory - Reset() - ended");
    }

    internal void RemoveUser(long id)
    {
        _log.Info("UserItemFactory - RemoveItem() - called");
        UserDTO itemToDelete = null;

        foreach (UserDTO item in GetUsers())
        {
            if (item.Id == id)
            {
                itemToDelete = item;
                break;
            }
        }
        // With no matching Id, null is passed to Remove and nothing is removed.
        _items.Remove(itemToDelete);
        _log.Info("UserItemFactory - RemoveItem() - ended");
    }

    internal int ValidateUserName(UserDetailDTO user)
    {
        foreach (UserDTO du in _items)
        {
            // Returns -1 when a user with a different Id already has the name ignoring case, else
            // 0: "admin" against cached "Admin" with Id 7 gives -1 for Id 3 and 0 for Id 7. Only
            // cached users are checked, so an empty cache always gives 0.
            if (System.String.Compare(du.UserName, user.UserName, true) == 0 && user.Id != du.Id)
            {
                return -1;
            }
        }

        return 0;
    }

    private void Refresh(object sender, DoWorkEventArgs e)
    {
        _log.Info("Refresh() (DoWork) - called");

        e.Result = UserService.GetAllUsers();

        _log.Info("Refresh() (DoWork) - eneded");
    }

    private void Refresh(object sender, RunWorkerCompletedEventArgs e)
    {
        _log.Info("Refresh() (RunWorkerCompleted) - called");

        // Failures and null results leave the list as it was; the cursor is cleared either way.
        if (e != null && e.Error == null && e.Result != null)
        {
            Refresh(e.Result as UserDTO[]);
        }
        Mouse.OverrideCursor = null;

        _log.Info("Refresh() (RunWorkerCompleted) - ended");
    }

    private void Refresh(UserDTO[] results)
    {
        _log.Info("Refresh(T) - called");

        _items.Clear();
        foreach (UserDTO user in results)
        {
            _items.Add(user);
        }

        _log.Info("Refresh(T) with results - ended");
    }

    #endregion ======== Instance Methods ========
}
