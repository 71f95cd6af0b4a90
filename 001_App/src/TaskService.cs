using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CalendarService;
using CalendarService.DTO;
using log4net;

/// <summary>
/// Service calls for tasks, with one shared task filter. The service keeps times in UTC: they are
/// turned to local time on the way in and back to UTC on the way out. The singleton instance
/// raises change events after a task is saved or deleted.
/// </summary>
internal sealed class TaskService : DateRangeNotifier
{
    static readonly ILog log = LogManager.GetLogger(typeof(TaskService));

    private static TaskService instance = new TaskService();

    private static List<TaskType> _TaskTypeList = null;

    // The favourite criteria set by SaveFavoriteTaskCriteria; deleted tasks stay out of the list.
    private static CalendarService.Filter.TaskFilter _Filter = new CalendarService.Filter.TaskFilter { IncludeDeleted = false };
    private static ObservableCollection<FilterOption> _FilterOptions = null;

    private TaskService()
    {
    }

    internal static TaskService GetInstance()
    {
        return instance;
    }

    /// <summary>
    /// The tasks under the favourite criteria.
    /// </summary>
    internal static TaskDTO[] GetAll()
    {
        return GetTasks(_Filter);
    }

    /// <summary>
    /// Every task, deleted ones included.
    /// </summary>
    internal static TaskDTO[] GetArchived()
    {
        return GetTasks(new CalendarService.Filter.TaskFilter { IncludeDeleted = true });
    }

    private static TaskDTO[] GetTasks(CalendarService.Filter.TaskFilter filter)
    {
        log.Info("GetTaskList");
        IContactsService communicator = ContactsServiceProvider.CreateService();
        TaskDTO[] output = communicator.GetTaskList(CurrentSession.GetCurrentUser(), filter, App.AppSettings.GetLanguageCode());
        ContactsServiceProvider.CloseService(communicator);
        foreach (TaskDTO task in output)
        {
            task.DueDateTime = task.DueDateTime.ToLocalTime();
        }
        return output;
    }

    internal static TaskDetailDTO GetTasksById(long id)
    {
        log.Info("GetTaskDetail");
        IContactsService communicator = ContactsServiceProvider.CreateService();
        TaskDetailDTO output = communicator.GetTaskDetail(id, CurrentSession.GetCurrentUser());
        ContactsServiceProvider.CloseService(communicator);
        output.DueDateTime = output.DueDateTime.ToLocalTime();
        output.LastModifiedOn = output.LastModifiedOn.ToLocalTime();
        return output;
    }

    /// <summary>
    /// The due date is sent in UTC; if the call throws it is left so, and the caller turns it back.
    /// </summary>
    internal static void SaveTask(TaskDetailDTO task, DateTime previousDueDate)
    {
        log.Info("SaveTask");
        task.DueDateTime = task.DueDateTime.ToUniversalTime();
        IContactsService communicator = ContactsServiceProvider.CreateService();
        communicator.SaveTask(task, CurrentSession.GetCurrentUser());
        ContactsServiceProvider.CloseService(communicator);
        task.DueDateTime = task.DueDateTime.ToLocalTime();
        GetInstance().RaiseRangeChanged(task.DueDateTime, previousDueDate, null, null);
    }

    /// <summary>
    /// What a user who is not the task's creator may change: its status, with a progress note.
    /// </summary>
    internal static void UpdateTaskStatus(long id, TaskStatus status, string comments)
    {
        log.Info("UpdateStatus");
        IContactsService communicator = ContactsServiceProvider.CreateService();
        communicator.UpdateStatus(id, status, comments, CurrentSession.GetCurrentUser().Id);
        ContactsServiceProvider.CloseService(communicator);
    }

    /// <summary>
    /// Deletes the task; the source of the change event is its id.
    /// </summary>
    internal static void DeleteTask(TaskDetailDTO task)
    {
        log.Info("DeleteTask");
        IContactsService communicator = ContactsServiceProvider.CreateService();
        communicator.DeleteTask(task, CurrentSession.GetCurrentUser());
        ContactsServiceProvider.CloseService(communicator);
        GetInstance().RaiseValueChanged(task.Id, task.DueDateTime, null);
    }

    internal static void UpdateGoogleTaskId(long taskId, string googleTaskId)
    {
        log.Info("UpdateGoogleTaskId");
        IContactsService communicator = ContactsServiceProvider.CreateService();
        communicator.UpdateGoogleTaskId(taskId, googleTaskId);
        ContactsServiceProvider.CloseService(communicator);
    }

    /// <summary>
    /// Dismisses the reminders of these tasks for the current user.
    /// </summary>
    internal static void DismissReminders(long[] taskIds)
    {
        log.Info("DismissTasksReminder");
        IContactsService communicator = ContactsServiceProvider.CreateService();
        communicator.DismissTasksReminder(taskIds, CurrentSession.GetCurrentUser());
        ContactsServiceProvider.CloseService(communicator);
    }

    internal static List<TaskType> GetTaskTypes(bool forceRefresh)
    {
        if (_TaskTypeList == null || forceRefresh)
        {
            log.Info("GetTaskTypeList");
            IContactsService communicator = ContactsServiceProvider.CreateService();
            _TaskTypeList = communicator.GetTaskTypeList().ToList();
            ContactsServiceProvider.CloseService(communicator);
        }
        return _TaskTypeList;
    }

    internal static void SaveTaskTypes(TaskType[] taskTypes)
    {
        log.Info("SaveTaskTypeList");
        IContactsService communicator = ContactsServiceProvider.CreateService();
        communicator.SaveTaskTypeList(taskTypes);
        ContactsServiceProvider.CloseService(communicator);
    }

    internal static List<TaskStatus> GetTaskStatuses()
    {
        log.Info("GetTaskStatusList");
        IContactsService communicator = ContactsServiceProvider.CreateService();
        List<TaskStatus> output = communicator.GetTaskStatusList().ToList();
        ContactsServiceProvider.CloseService(communicator);
        return output;
    }

    internal static List<TaskPriority> GetTaskPriorities()
    {
        log.Info("GetTaskPriorityList");
        IContactsService communicator = ContactsServiceProvider.CreateService();
        List<TaskPriority> output = communicator.GetTaskPriorityList().ToList();
        ContactsServiceProvider.CloseService(communicator);
        return output;
    }

    /// <summary>
    /// All, then one option per task status.
    /// </summary>
    internal static ObservableCollection<FilterOption> GetTaskFilterCriterias()
    {
        if (_FilterOptions == null)
        {
            _FilterOptions = new ObservableCollection<FilterOption>();
            _FilterOptions.Add(new FilterOption(FilterKind.All, -2, RoleLevels.AllLabel));
            foreach (TaskStatus status in GetTaskStatuses())
            {
                _FilterOptions.Add(new FilterOption(status));
            }
        }
        return _FilterOptions;
    }

    /// <summary>
    /// Makes the option the criteria of the next GetAll: a status option lists only that status,
    /// any other option (or none) every status.
    /// </summary>
    internal static void SaveFavoriteTaskCriteria(FilterOption option)
    {
        _Filter.StatusFilter = option == null || option.GetStatus() == null ? null : new List<TaskStatus> { option.GetStatus() };
    }
}
