using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using log4net;

/// <summary>
/// Singleton cache of the current user's appointments and, separately, of all appointments. Entries
/// are pruned from both when an appointment operation status event arrives.
/// </summary>
internal sealed class AppointmentStore : CacheBase
{
    // running AppointmentDTO appointments collection for the view
    // to maintain state between posts/pages refreshes.
    private ObservableBulkList<CalendarService.DTO.AppointmentDTO> _appointments = new ObservableBulkList<CalendarService.DTO.AppointmentDTO>();
    private ObservableBulkList<CalendarService.DTO.AppointmentDTO> _allAppointments = new ObservableBulkList<CalendarService.DTO.AppointmentDTO>();

    // Singleton setup
    private AppointmentStore() 
    {
        // Runs once, for the single static instance, so the handler is registered only once for
        // the application's lifetime.
        AppointmentService.GetInstance().AddRangeHandler(new EventHandler<EntityEventArgs>(clientSubscriptionService_AppointmentOperationStatusEvent));
    }
    /// <summary>
    /// Static fields initialize in textual order, and _logger below is still null when this
    /// constructor runs, so the constructor must not log.
    /// </summary>
    private static AppointmentStore _inst = new AppointmentStore();

    // logger
    private static readonly ILog _logger = LogManager.GetLogger("Data.AppointmentInfo");

    /// <summary>
    /// Returns the appointment (AppointmentDTO) collection of the current user
    /// </summary>
    /// <returns>AppointmentDTO collection</returns>
    internal ObservableBulkList<CalendarService.DTO.AppointmentDTO> GetAppointments()
    {
        return _appointments;
    }

    internal ObservableBulkList<CalendarService.DTO.AppointmentDTO> GetSecondaryAppointments()
    {
        return _allAppointments;
    }

    /// <summary>
    /// Returns singleton AppointmentStore object
    /// </summary>
    /// <returns>Return singleton AppointmentStore object</returns>
    internal static AppointmentStore GetInstance()
    {
        return _inst;
    }

    /// <summary>
    /// Fetches appointment data from the CalendarService in the background when the refresh interval has elapsed or a refresh is forced
    /// </summary>
    /// <param name="refresh">Indicates whether or not to refresh the collection from the database</param>
    internal void Refresh(bool refresh)
    {
        _logger.Info(Locale.En.GetAppointments_Get_Appointments);

        BackgroundWorker worker;
        DateTime now = DateTime.Now;
        // Example: one minute after a load, a call 30 seconds later does nothing unless refresh is
        // true. Reset sets LastLoadTicks to 0, so the next call always loads.
        if (now.Ticks - LastLoadTicks > RefreshInterval.Ticks || refresh)
        {
            try
            {
                // The completion handler of the user-appointment worker clears the wait cursor.
                // The catch clears it only when starting a worker throws.
                System.Windows.Input.Mouse.OverrideCursor = Cursors.Wait;
                worker = new BackgroundWorker();
                worker.DoWork += new DoWorkEventHandler(GetAppointments);
                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(GetAppointments);
                worker.RunWorkerAsync();

                // The all-appointments list is reloaded only when the app settings report dirty,
                // and its result is appended with AddRange.
                if (App.AppSettings.GetDirty())
                {
                    var workerAll = new BackgroundWorker();
                    workerAll.DoWork += new DoWorkEventHandler(GetAllAppointments);
                    workerAll.RunWorkerCompleted += new RunWorkerCompletedEventHandler(GetAllAppointments);
                    workerAll.RunWorkerAsync();
                }

                // Stamped when loading starts, so calls arriving within the interval while a load
                // is still running do not start another one.
                LastLoadTicks = DateTime.Now.Ticks;
            }
            catch
            {
                System.Windows.Input.Mouse.OverrideCursor = null;
                throw;
            }
        }

        _logger.Info(Locale.En.GetAppointments_Got_Appointments);
    }

    /// <summary>
    /// Removes appointment from collection repository
    /// </summary>
    /// <param name="id">The unique identifier for the appointment as received from the CalendarService</param>
    internal void RemoveAppointment(long id)
    {
        _logger.Info(Locale.En.BasicInfo_RemoveAppointmentById);
        CalendarService.DTO.AppointmentDTO dto = null;
        foreach (var oDTO in _appointments)
        {
            if (oDTO.Id == id)
            {
                dto = oDTO;
                break;
            }
        }
        _appointments.Remove(dto);
        _logger.Info(Locale.En.BasicInfo_RemoveAppointmentById_Finish);
    }

    /// <summary>
    /// Refresh function called by other parts of the program where the collection repository should be cleared in order to force
    /// a call to the CalendarService on the next read request.
    /// </summary>
    internal void Reset()
    {
        _logger.Info(Locale.En.BasicInfo_RefreshAppointments);
        _allAppointments.Clear();
        _appointments.Clear();
        // With the timestamp at 0, the next Refresh loads even when refresh is false.
        LastLoadTicks = 0;
        _logger.Info(Locale.En.BasicInfo_RefreshAppointments_Finish);
    }

    /// <summary>
    /// Listens for when an appointment delete operation is successful; removes the deleted item from the collection repository.
    /// </summary>
    /// <param name="sender">object that generated the event</param>
    /// <param name="e">Provides Event Handler data, in this case the id of the appointment.</param>
    private void clientSubscriptionService_AppointmentOperationStatusEvent(object sender, EntityEventArgs e)
    {
        _logger.Info(Locale.En.BasicInfo_clientSN_AppointmentOperationStatusEvent);
        CalendarService.DTO.AppointmentDTO dto = null;
        foreach (var oDTO in _appointments)
        {
            if (oDTO.Id == (long)e.GetSource())
            {
                dto = oDTO;
            }
        }
        if (dto != null) _appointments.Remove(dto);

        foreach (var oDTO in _allAppointments)
        {
            if (oDTO.Id == (long)e.GetSource())
            {
                dto = oDTO;
            }
        }
        if (dto != null) _allAppointments.Remove(dto);

        _logger.Info(Locale.En.BasicInfo_clientSN_AppointmentOperationStatusEvent_Finish);
    }

    /// <summary>
    /// Performs background thread work acquiring AppointmentDTO[].
    /// </summary>
    /// <param name="sender">object that generated the event</param>
    /// <param name="e">Provides the do work event handler data.</param>
    private void GetAppointments(object sender, DoWorkEventArgs e)
    {
        _logger.Info(Locale.En.BasicInfo_GetAppointments);
        e.Result = AppointmentService.GetUserAppointments();
        _logger.Info(Locale.En.BasicInfo_GetAppointments_Finish);
    }

    private void GetAllAppointments(object sender, DoWorkEventArgs e)
    {
        _logger.Info(Locale.En.BasicInfo_GetAppointments);
        e.Result = AppointmentService.GetAllAppointments();
        _logger.Info(Locale.En.BasicInfo_GetAppointments_Finish);
    }

    /// <summary>
    /// Handles background worker's completed event.
    /// </summary>
    /// <param name="sender">object that generated the event</param>
    /// <param name="e">Provides the RunWorkerCompletedEvent data</param>
    private void GetAppointments(object sender, RunWorkerCompletedEventArgs e)
    {
        _logger.Info(Locale.En.BasicInfo_OnCompleteArgs);
        // RunWorkerCompleted is raised on the thread that started the worker when that thread has
        // a synchronization context, such as the WPF dispatcher, so the bound list is changed only
        // here: refilled, or emptied when the fetch failed.
        if (e != null && e.Error == null && e.Result != null)
        {
                SetNewAppointments(e.Result as CalendarService.DTO.AppointmentDTO[]);
        }
        else
        {
            _appointments.Clear();
        }
        System.Windows.Input.Mouse.OverrideCursor = null;

        _logger.Info(Locale.En.BasicInfo_OnCompleteArgs_Finish);
    }

    private void GetAllAppointments(object sender, RunWorkerCompletedEventArgs e)
    {
        _logger.Info(Locale.En.BasicInfo_OnCompleteArgs);
        if (e.Error == null && e.Result != null)
        {
            GetSecondaryAppointments().AddRange(e.Result as CalendarService.DTO.AppointmentDTO[]);
        }
        _logger.Info(Locale.En.BasicInfo_OnCompleteArgs_2);
    }

    /// <summary>
    /// Clears the collection repository and builds the collection repository with new data.
    /// </summary>
    /// <param name="newDTOs">AppointmentDTO array from the CalendarService</param>
    private void SetNewAppointments(CalendarService.DTO.AppointmentDTO[] newDTOs)
    {
        _logger.Info(Locale.En.BasicInfo_SetNewAppointments);
        // Notifications are suspended while refilling, so the view gets one reset instead of a
        // change per item.
        _appointments.SuspendNotifications();
        _appointments.Clear();
        if (newDTOs != null)
        {
            foreach (var dto in newDTOs)
            {
                _appointments.Add(dto);
            }
        }
        _appointments.ResumeNotifications();
        if (_appointments.Count > 0)
        {
            _appointments.NotifyReset();
        }
        _logger.Info(Locale.En.BasicInfo_SetNewAppointments_Finish);
    }

}
