/*
 * Wraps the dues calls on IContactsService, opening and closing one client around each call. Only
 * the source types are cached, in a static list that is reloaded only on forceRefresh. Replacing
 * the dues takes two calls in order: Synchronize deletes the stored dues, then UpdateDues saves
 * the new set.
 */
using System.Collections.Generic;
using System.Linq;
using CalendarService;
using CalendarService.DTO;
using log4net;

/// <summary>
/// Service calls for the dues (amounts due) and their sources.
/// </summary>
internal static class DuesService
{
    static readonly ILog log = LogManager.GetLogger(typeof(DuesService));

    private static List<DuesSourceType> _DuesSourceList = null;

    /// <summary>
    /// Not cached: each call fetches the full list again.
    /// </summary>
    internal static DuesDTO[] GetDues()
    {
        log.Info("GetDuesList");
        IContactsService communicator = ContactsServiceProvider.CreateService();
        DuesDTO[] output = communicator.GetDuesList();
        ContactsServiceProvider.CloseService(communicator);
        return output;
    }

    internal static DuesDTO GetDues(long id)
    {
        log.Info("GetDuesDetail");
        IContactsService communicator = ContactsServiceProvider.CreateService();
        DuesDTO output = communicator.GetDuesDetail(id);
        ContactsServiceProvider.CloseService(communicator);
        return output;
    }

    /// <summary>
    /// Returns the cached list itself, so every caller shares it.
    /// </summary>
    internal static List<DuesSourceType> GetDuesSourceTypes(bool forceRefresh)
    {
        if (_DuesSourceList == null || forceRefresh)
        {
            log.Info("GetDuesSourceList");
            IContactsService communicator = ContactsServiceProvider.CreateService();
            // A null answer from the service throws in ToList.
            _DuesSourceList = communicator.GetDuesSourceList().ToList();
            ContactsServiceProvider.CloseService(communicator);
        }
        return _DuesSourceList;
    }

    /// <summary>
    /// Clears the stored dues, so that the snapshot just imported from a source replaces them
    /// (UpdateDues).
    /// </summary>
    internal static void Synchronize()
    {
        log.Info("DeleteDues");
        IContactsService communicator = ContactsServiceProvider.CreateService();
        communicator.DeleteDues();
        ContactsServiceProvider.CloseService(communicator);
    }

    /// <summary>
    /// Saves the array as given. Call it after Synchronize so the new set does not sit alongside
    /// the old one.
    /// </summary>
    internal static void UpdateDues(DuesDTO[] dues)
    {
        log.Info("SaveDuesList");
        IContactsService communicator = ContactsServiceProvider.CreateService();
        communicator.SaveDuesList(dues);
        ContactsServiceProvider.CloseService(communicator);
    }
}
