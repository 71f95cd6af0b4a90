/*
 * Converts tasks into a full detail DTO and back, a list DTO with flattened names and a completion
 * flag, an Id-only reference pair, and a day-view element for calendar display. Dates are stored
 * as ticks and exposed as DateTime, and a CompletedOn of 0 ticks is left unset on the detail DTO.
 * Completion in the list and day views comes from the status level against
 * Constants.TaskCompletedLevel, not from CompletedOn.
 */
using System;
using CalendarService.DTO;

namespace CalendarService.Converters
{
    static class TaskConverter
    {
        /// <summary>
        /// Optional references (last modifier, contact, assignee, creator) map to null when absent
        /// instead of being passed to their converters.
        /// </summary>
        internal static TaskDetailDTO convertToDetailDTO(Task sourceEntity)
        {
            TaskDetailDTO taskDetailDTO = new TaskDetailDTO();
            taskDetailDTO.Id = sourceEntity.Id;
            taskDetailDTO.Title = sourceEntity.Title;
            taskDetailDTO.Description = sourceEntity.Description;
            taskDetailDTO.IsActive = sourceEntity.IsActive;
            taskDetailDTO.DueDateTime = new DateTime(sourceEntity.DueDateTime);
            taskDetailDTO.LastModifiedOn = new DateTime(sourceEntity.LastModifiedOn);
            taskDetailDTO.LastModifiedBy = sourceEntity.LastModifiedBy != null ? UserConverter.convertForMapping(sourceEntity.LastModifiedBy) : null;
            taskDetailDTO.Contact = sourceEntity.Contact != null ? ContactConverter.convertForRef(sourceEntity.Contact) : null;
            taskDetailDTO.AssignedTo = sourceEntity.AssignedTo != null ? UserConverter.convertForMapping(sourceEntity.AssignedTo) : null;
            taskDetailDTO.Status = sourceEntity.Status;
            taskDetailDTO.Priority = sourceEntity.Priority;
            taskDetailDTO.TaskType = sourceEntity.TaskType;
            taskDetailDTO.CreatedBy = sourceEntity.CreatedBy != null ? UserConverter.convertForMapping(sourceEntity.CreatedBy) : null;
            taskDetailDTO.Comments = sourceEntity.Comments;
            taskDetailDTO.EmailContact = sourceEntity.EmailContact;
            taskDetailDTO.SmsContact = sourceEntity.SmsContact;
            taskDetailDTO.GoogleTaskId = sourceEntity.GoogleTaskId;
            // Ticks of 0 mark a task never completed, so CompletedOn stays unset on the DTO rather
            // than becoming DateTime.MinValue.
            if (sourceEntity.CompletedOn != 0)
            {
                taskDetailDTO.CompletedOn = new DateTime(sourceEntity.CompletedOn);
            }
            return taskDetailDTO;
        }

        /// <summary>
        /// An Id of -1 marks a new task; audit fields, creator and GoogleTaskId are not copied
        /// back, and AssignedTo is passed to UserConverter without a null check.
        /// </summary>
        internal static Task convert(TaskDetailDTO sourceDto)
        {
            Task taskEntity = new Task();
            if (-1 != sourceDto.Id) taskEntity.Id = sourceDto.Id;
            taskEntity.Title = sourceDto.Title;
            taskEntity.Description = sourceDto.Description;
            taskEntity.IsActive = sourceDto.IsActive;
            taskEntity.DueDateTime = sourceDto.DueDateTime.Ticks;
            taskEntity.Contact = sourceDto.Contact != null ? ContactConverter.convertFromRef(sourceDto.Contact) : null;
            taskEntity.Status = sourceDto.Status;
            taskEntity.AssignedTo = UserConverter.convertFromMapping(sourceDto.AssignedTo);
            taskEntity.Priority = sourceDto.Priority;
            taskEntity.TaskType = sourceDto.TaskType;
            taskEntity.Comments = sourceDto.Comments;
            taskEntity.EmailContact = sourceDto.EmailContact;
            taskEntity.SmsContact = sourceDto.SmsContact;
            // Only a set completion time is stored; a null CompletedOn keeps the entity's initial
            // value.
            if (sourceDto.CompletedOn != null)
            {
                taskEntity.CompletedOn = sourceDto.CompletedOn.Value.Ticks;
            }
            return taskEntity;
        }

        internal static TaskDTO convert(Task sourceEntity, int langId)
        {
            TaskDTO taskDTO = new TaskDTO();
            taskDTO.Id = sourceEntity.Id;
            taskDTO.Title = sourceEntity.Title;
            taskDTO.DueDateTime = new DateTime(sourceEntity.DueDateTime);
            // The contact is flattened to "First Last", or an empty string when there is none.
            taskDTO.Contact = sourceEntity.Contact != null ? sourceEntity.Contact.FirstName + " " + sourceEntity.Contact.LastName : "";
            taskDTO.AssignedTo = sourceEntity.AssignedTo != null ? UserConverter.convertForMapping(sourceEntity.AssignedTo) : null;
            // A task counts as completed only when it has a status whose Level is at least
            // TaskCompletedLevel: a status at exactly that level counts, one below does not, and a
            // null status never does.
            taskDTO.Completed = sourceEntity.Status == null || sourceEntity.Status.Level < Constants.TaskCompletedLevel ? false : true;
            taskDTO.reminderPopUpDismissed = sourceEntity.reminderPopUpDismissed;
            taskDTO.PriorityShortName = sourceEntity.Priority.PriorityName;
            taskDTO.TaskType = sourceEntity.TaskType.TypeName;
            // Priority and TaskType are dereferenced here, so both must be present.
            taskDTO.Status = sourceEntity.Status != null ? sourceEntity.Status.StatusName : null;
            taskDTO.GoogleTaskId = sourceEntity.GoogleTaskId;
            return taskDTO;
        }

        /// <summary>
        /// A null task returns null; for a non-null task, TaskType must be set because its name is
        /// read.
        /// </summary>
        internal static TaskRefDTO convertForRef(Task sourceEntity, int langId)
        {
            if (sourceEntity == null)
            {
                return null;
            }
            TaskRefDTO taskRefDTO = new TaskRefDTO();
            taskRefDTO.Id = sourceEntity.Id;
            taskRefDTO.Title = sourceEntity.Title;
            taskRefDTO.TaskType = sourceEntity.TaskType.TypeName;
            return taskRefDTO;
        }

        /// <summary>
        /// Builds a stub carrying only the Id, for linking to an existing task; null input returns
        /// null.
        /// </summary>
        internal static Task convertFromRef(TaskRefDTO sourceDTO)
        {
            if (sourceDTO == null)
            {
                return null;
            }
            Task task = new Task();
            task.Id = sourceDTO.Id;
            return task;
        }

        /// <summary>
        /// Builds a calendar day entry. A task is a single point in time, so only the start is set.
        /// IdWithType prefixes "task;" to the Id, so task 42 becomes "task;42" and the string
        /// carries both kind and Id.
        /// </summary>
        internal static DayViewElementDTO convert2DayViewElement(Task entity, long userId)
        {
            CalendarService.DTO.DayViewElementDTO dve = new CalendarService.DTO.DayViewElementDTO();
            dve.ElementType = CalendarService.DTO.DayViewElementType.Task;
            dve.Id = entity.Id;
            dve.IdWithType = "task;" + entity.Id;
            dve.Title = entity.Title;
            // Uses the same status-level rule as the list DTO.
            dve.Completed = entity.Status == null || entity.Status.Level < Constants.TaskCompletedLevel ? false : true;
            dve.DueDateStartTime = new DateTime(entity.DueDateTime);
            dve.DueDateEndTime = null;
            // Only the assignee sees the stored dismissal state; for other users the reminder
            // pop-up is treated as dismissed. AssignedTo must be present.
            dve.reminderPopUpDismissed = entity.AssignedTo.Id == userId ? entity.reminderPopUpDismissed : true; 
            // UserId is the assignee's Id, not the viewing userId passed in.
            dve.UserId = entity.AssignedTo.Id;
            return dve;
        }
    }
}
