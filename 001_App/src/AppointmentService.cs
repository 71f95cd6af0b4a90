using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CalendarService;
using CalendarService.DTO;
using log4net;

/// <summary>
/// Service calls for appointments, with static caches of the type and category lists and one
/// shared list filter. The service keeps times in UTC: they are turned to local time on the way in
/// and back to UTC on the way out. The singleton instance raises change events after an
/// appointment is saved or deleted.
/// </summary>
internal sealed class AppointmentService : DateRangeNotifier
{
    static readonly ILog log = LogManager.GetLogger(typeof(AppointmentService));

    private static AppointmentService instance = new AppointmentService();

    private static List<AppointmentType> _TypeList = null;
    private static List<AppointmentCategory> _CategoryList = null;

    private static CalendarService.Filter.AppointmentFilter _Filter = new CalendarService.Filter.AppointmentFilter();
    private static ObservableCollection<FilterOption> _FilterOptions = null;

    private AppointmentService()
    {
    }

    internal static AppointmentService GetInstance()
    {
        return instance;
    }

    /// <summary>
    /// The current user's appointments (created by or assigned to them) under the list filter.
    /// </summary>
    internal static AppointmentDTO[] GetUserAppointments()
    {
        long userId = CurrentSession.GetCurrentUser().Id;
        return GetAppointments(_Filter).Where(a => a.CreatedBy.Id == userId || a.AssignedTo.Any(x => x.AssignedTo.Id == userId)).ToArray();
    }

    /// <summary>
    /// Every appointment the service shows this user, unfiltered.
    /// </summary>
    internal static AppointmentDTO[] GetAllAppointments()
    {
        return GetAppointments(new CalendarService.Filter.AppointmentFilter());
    }

    private static AppointmentDTO[] GetAppointments(CalendarService.Filter.AppointmentFilter filter)
    {
        log.Info("GetAppointmentList");
        IContactsService communicator = ContactsServiceProvider.CreateService();
        AppointmentDTO[] output = communicator.GetAppointmentList(CurrentSession.GetCurrentUser(), filter, App.AppSettings.GetLanguageCode());
        ContactsServiceProvider.CloseService(communicator);
        foreach (AppointmentDTO appointment in output)
        {
            appointment.DueDateTime = appointment.DueDateTime.ToLocalTime();
        }
        return output;
    }

    internal static AppointmentDetailDTO GetAppointmentDetail(long id)
    {
        log.Info("GetAppointmentDetail");
        IContactsService communicator = ContactsServiceProvider.CreateService();
        AppointmentDetailDTO output = communicator.GetAppointmentDetail(id, App.AppSettings.GetLanguageCode());
        ContactsServiceProvider.CloseService(communicator);
        output.DueDateTime = output.DueDateTime.ToLocalTime();
        output.EndDateTime = output.EndDateTime.ToLocalTime();
        output.LastModifiedOn = output.LastModifiedOn.ToLocalTime();
        return output;
    }

    /// <summary>
    /// Saves the appointment; the calendars reload around its new and its previous start and end.
    /// </summary>
    internal static void EditAppointment(AppointmentDetailDTO appointment, DateTime previousStart, DateTime previousEnd)
    {
        log.Info("SaveAppointment");
        appointment.DueDateTime = appointment.DueDateTime.ToUniversalTime();
        appointment.EndDateTime = appointment.EndDateTime.ToUniversalTime();
        IContactsService communicator = ContactsServiceProvider.CreateService();
        communicator.SaveAppointment(appointment, CurrentSession.GetCurrentUser());
        ContactsServiceProvider.CloseService(communicator);
        appointment.DueDateTime = appointment.DueDateTime.ToLocalTime();
        appointment.EndDateTime = appointment.EndDateTime.ToLocalTime();
        GetInstance().RaiseRangeChanged(appointment.DueDateTime, appointment.EndDateTime, previousStart, previousEnd);
    }

    /// <summary>
    /// Deletes the appointment; the source of the change event is its id.
    /// </summary>
    internal static void DeleteAppointment(AppointmentDetailDTO appointment)
    {
        log.Info("DeleteAppointment");
        IContactsService communicator = ContactsServiceProvider.CreateService();
        communicator.DeleteAppointment(appointment, CurrentSession.GetCurrentUser());
        ContactsServiceProvider.CloseService(communicator);
        GetInstance().RaiseValueChanged(appointment.Id, appointment.DueDateTime, appointment.EndDateTime);
    }

    /// <summary>
    /// Saves one user's response to the appointment.
    /// </summary>
    internal static void EditAppointmentAssignment(AppointmentAssignmentDTO assignment)
    {
        log.Info("SaveAssignment");
        IContactsService communicator = ContactsServiceProvider.CreateService();
        communicator.SaveAssignment(assignment, CurrentSession.GetCurrentUser());
        ContactsServiceProvider.CloseService(communicator);
    }

    internal static void UpdateGoogleAppointmentId(long appointmentId, string googleAppointmentId)
    {
        log.Info("UpdateGoogleAppointmentId");
        IContactsService communicator = ContactsServiceProvider.CreateService();
        communicator.UpdateGoogleAppointmentId(appointmentId, googleAppointmentId);
        ContactsServiceProvider.CloseService(communicator);
    }

    /// <summary>
    /// Dismisses the reminders of these appointments for the current user.
    /// </summary>
    internal static void DismissReminders(long[] appointmentIds)
    {
        log.Info("DismissAppointmentReminder");
        IContactsService communicator = ContactsServiceProvider.CreateService();
        communicator.DismissAppointmentReminder(appointmentIds, CurrentSession.GetCurrentUser());
        ContactsServiceProvider.CloseService(communicator);
    }

    internal static List<AppointmentType> GetAppointmentTypes(bool forceRefresh)
    {
        if (_TypeList == null || forceRefresh)
        {
            log.Info("GetAppointmentTypeList");
            IContactsService communicator = ContactsServiceProvider.CreateService();
            _TypeList = communicator.GetAppointmentTypeList().ToList();
            ContactsServiceProvider.CloseService(communicator);
        }
        return _TypeList;
    }

    internal static List<AppointmentCategory> GetCategories(bool forceRefresh)
    {
        if (_CategoryList == null || forceRefresh)
        {
            log.Info("GetAppointmentCategoryList");
            IContactsService communicator = ContactsServiceProvider.CreateService();
            _CategoryList = communicator.GetAppointmentCategoryList().ToList();
            ContactsServiceProvider.CloseService(communicator);
        }
        return _CategoryList;
    }

    internal static List<AppointmentPriority> GetPriorities()
    {
        log.Info("GetAppointmentPriorityList");
        IContactsService communicator = ContactsServiceProvider.CreateService();
        List<AppointmentPriority> output = communicator.GetAppointmentPriorityList().ToList();
        ContactsServiceProvider.CloseService(communicator);
        return output;
    }

    internal static List<AppointmentStatus> GetStatuses()
    {
        log.Info("GetAppointmentStatusList");
        IContactsService communicator = ContactsServiceProvider.CreateService();
        List<AppointmentStatus> output = communicator.GetAppointmentStatusList().ToList();
        ContactsServiceProvider.CloseService(communicator);
        return output;
    }

    internal static List<AcceptanceType> GetAcceptanceTypes()
    {
        log.Info("GetAcceptanceTypeList");
        IContactsService communicator = ContactsServiceProvider.CreateService();
        List<AcceptanceType> output = communicator.GetAcceptanceTypeList().ToList();
        ContactsServiceProvider.CloseService(communicator);
        return output;
    }

    /// <summary>
    /// The colour of an appointment category, null for an unknown one.
    /// </summary>
    internal static string GetCategoryColour(long categoryId)
    {
        AppointmentCategory category = GetCategories(false).FirstOrDefault(c => c.AppointmentCategoryId == categoryId);
        return category == null ? null : category.AppointmentColour;
    }

    /// <summary>
    /// The appointment list options: all dates, then the last twelve months.
    /// </summary>
    internal static ObservableCollection<FilterOption> GetFilterOptions()
    {
        if (_FilterOptions == null)
        {
            _FilterOptions = new ObservableCollection<FilterOption>(DataService.GetDateRangeOptions());
        }
        return _FilterOptions;
    }

    /// <summary>
    /// Applies a list option's date range, in UTC like the stored times, from the next
    /// GetUserAppointments. No option means all dates.
    /// </summary>
    internal static void ApplyDateRangeFilter(FilterOption option)
    {
        _Filter.DateRangeStart = option == null || option.From == null ? (DateTime?)null : option.From.Value.ToUniversalTime();
        _Filter.DateRangeEnd = option == null || option.To == null ? (DateTime?)null : option.To.Value.ToUniversalTime();
    }
}
