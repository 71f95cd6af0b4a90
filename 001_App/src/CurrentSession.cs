/*
 * Holds the logged-in user for the whole client. Login fetches it from the service, GetCurrentUser
 * hands it to the service calls that need it, and Logout clears it along with the per-user caches.
 */
using log4net;

internal static class CurrentSession
{
    static readonly ILog log = LogManager.GetLogger(ResourceStrings.rd(2130854777));

    private static CalendarService.DTO.UserDetailDTO _UserDetail = null;

    #region Static Methods

    internal static CalendarService.DTO.UserDetailDTO GetCurrentUser()
    {
        // Null before the first successful Login and after Logout.
        return _UserDetail;
    }

    internal static CalendarService.DTO.UserDetailDTO Login(string userName, string password)
    {
        log.Info(ResourceStrings.rd(2130854740));
        var communicator = ContactsServiceProvider.CreateService();
        // If Login throws, the assignment is skipped and the previous user stays current.
        _UserDetail = communicator.Login(userName, password);
        ContactsServiceProvider.CloseService(communicator);
        log.Info(ResourceStrings.rd(2130854705));
        return _UserDetail;
    }

    internal static void Logout()
    {
        // Clears the local user and the per-user caches with their reload throttles, so the next
        // user loads their own data; the service is not called.
        TaskCache.GetInstance().Clear();
        AppointmentStore.GetInstance().Reset();
        TransactionCache.GetInstance().Clear();
        DayViewCache.GetInstance().Clear();
        MonthViewCache.GetInstance().Clear2();
        AppState.GetInstance().Reset();
        AppState.DataFilter.applyUserFilter = false;
        ItemCache.GetInstance().Clear();
        UserCache.GetInstance().Clear();
        ContactService.GetInstance().Reset();
        _UserDetail = null;
    }

    #endregion

}
