/*
 * Maps Appointment entities to three views: a full detail DTO, a summary AppointmentDTO and a
 * day-view element. It also maps the detail DTO back to an entity. Dates are tick counts on the
 * entity and DateTime on the DTOs, so each direction converts with new DateTime(ticks) or .Ticks.
 * Users, contacts and assignments are handed to UserConverter, ContactConverter and
 * AssignmentConverter. The per-user reminder flag for the day view comes from the matching
 * assignment.
 */
using System;
using System.Collections.Generic;
using CalendarService.DTO;
using CalendarService.EntUtil;

namespace CalendarService.Converters
{
    static class AppointmentConverter
    {
      

        /// <summary>
        /// A null LastModifiedBy, Contact or CreatedBy becomes null; AssignedTo is passed straight
        /// to the list converter, which iterates over it.
        /// </summary>
        internal static AppointmentDetailDTO convert2DetailDTO(Appointment sourceEntity, int langId)
        {
            AppointmentDetailDTO target = new AppointmentDetailDTO();

            target.Id = sourceEntity.Id;
            target.Title = sourceEntity.Title;
            target.Description = sourceEntity.Description;
            target.Location = sourceEntity.Location;
            target.IsActive = sourceEntity.IsActive;
            target.DueDateTime = new DateTime(sourceEntity.DueDateTime);
            target.EndDateTime = new DateTime(sourceEntity.EndDateTime);
            target.LastModifiedOn = new DateTime(sourceEntity.LastModifiedOn);
            target.LastModifiedBy = sourceEntity.LastModifiedBy!=null?UserConverter.convertForMapping(sourceEntity.LastModifiedBy):null;
            target.Contact = sourceEntity.Contact!=null?ContactConverter.convertForRef(sourceEntity.Contact):null;
            target.EmailContact = sourceEntity.EmailContact;
            target.SmsContact = sourceEntity.SmsContact;
            target.Status = sourceEntity.Status;
            target.Priority = sourceEntity.Priority;
            target.AppointmentType = sourceEntity.AppointmentType;
            target.CreatedBy = sourceEntity.CreatedBy!=null?UserConverter.convertForMapping(sourceEntity.CreatedBy):null;
            target.Category = sourceEntity.Category;
            target.AssignedTo = AssignmentConverter.convert(sourceEntity.AssignedTo, langId);
            target.GoogleAppointmentId = sourceEntity.GoogleAppointmentId;
            return target;
        }
        /// <summary>
        /// An Id of -1 marks a new appointment and leaves the entity Id at its default; CreatedBy
        /// and LastModifiedBy are not set here.
        /// </summary>
        internal static Appointment convert(AppointmentDetailDTO sourceDto)
        {
            Appointment target = new Appointment();

            if (-1 != sourceDto.Id)
            {
                target.Id = sourceDto.Id;
            }
            target.Title = sourceDto.Title;
            target.Description = sourceDto.Description;
            target.Location = sourceDto.Location;
            target.IsActive = sourceDto.IsActive;
            target.DueDateTime = sourceDto.DueDateTime.Ticks;
            target.EndDateTime = sourceDto.EndDateTime.Ticks;
            // A contact reference with Id -1 comes back null from convertFromRef, so the
            // appointment then has no contact.
            target.Contact = sourceDto.Contact != null ? ContactConverter.convertFromRef(sourceDto.Contact) : null;
            target.EmailContact = sourceDto.EmailContact;
            target.SmsContact = sourceDto.SmsContact;            
            target.Status = sourceDto.Status;
            target.AssignedTo = AssignmentConverter.convert(sourceDto.AssignedTo);
            target.Priority = sourceDto.Priority;
            target.AppointmentType = sourceDto.AppointmentType;
            target.Category = sourceDto.Category;
            target.GoogleAppointmentId = sourceDto.GoogleAppointmentId;
            return target;
        }

        /// <summary>
        /// Flattens related objects to text; Priority, Category, AppointmentType and Status are
        /// dereferenced without null checks, so all four must be loaded.
        /// </summary>
        internal static AppointmentDTO convert(Appointment sourceEntity, int langId)
        {
            AppointmentDTO target = new AppointmentDTO();
            target.Id = sourceEntity.Id;
            target.Title = sourceEntity.Title;
            target.Description = sourceEntity.Description;
            target.Location = sourceEntity.Location;
            target.DueDateTime = new DateTime( sourceEntity.DueDateTime);
            // Duration is the tick difference: a due time of 10:00 and an end time of 11:30 give
            // 54,000,000,000 ticks, a 90-minute TimeSpan.
            target.Duration = new TimeSpan(sourceEntity.EndDateTime - sourceEntity.DueDateTime);
            target.CreatedBy = sourceEntity.CreatedBy != null ? UserConverter.convertForMapping(sourceEntity.CreatedBy) : null;
            target.AssignedTo = AssignmentConverter.convert(sourceEntity.AssignedTo, langId);
            target.PriorityShortName = sourceEntity.Priority.PriorityName;
            target.Category = sourceEntity.Category.CategoryName;
            target.Type = sourceEntity.AppointmentType.TypeName;
            target.Status = sourceEntity.Status.StatusName;
            target.GoogleAppointmentId = sourceEntity.GoogleAppointmentId;
            // Without a contact, Contact and ContactEmail stay unset. With one, the name is first
            // and last name joined by a space, and a missing email becomes an empty string.
            if (sourceEntity.Contact!=null)
            {
                target.Contact = sourceEntity.Contact.FirstName + " " + sourceEntity.Contact.LastName;
                target.ContactEmail = sourceEntity.Contact.Email != null ? sourceEntity.Contact.Email : "";
            }
            return target;
        }

        internal static DayViewElementDTO convert2DayViewElement(Appointment sourceEntity, long userId)
        {
            DayViewElementDTO target = new DayViewElementDTO();
            target.ElementType = DayViewElementType.Appointment;
            target.Id = sourceEntity.Id;
            // Prefixes the id with its element type; for example, Id 42 gives "appointment;42".
            target.IdWithType = "appointment;"+sourceEntity.Id;
            target.Title = sourceEntity.Title;
            target.DueDateStartTime= new DateTime(sourceEntity.DueDateTime);
            target.DueDateEndTime = new DateTime(sourceEntity.EndDateTime);
            target.reminderPopUpDismissed = getReminderPopupStatus(sourceEntity.AssignedTo, userId);
            target.AppointmentCategory = sourceEntity.Category;
            return target;
        }
       
        /// <summary>
        /// Returns the dismissal flag of the first assignment whose user id equals userId. When the
        /// user isn't assigned, it returns true, treating the popup as already dismissed.
        /// </summary>
        private static bool getReminderPopupStatus(IList<AppointmentAssignment> iList, long userId)
        {
            bool popupdDismissed=true;
            foreach (AppointmentAssignment assignmentRef in iList)
            {
                if (assignmentRef.AssignedTo.Id == userId)
                { 
                    popupdDismissed= assignmentRef.reminderPopUpDismissed;
                    break;
                }
            }
            return popupdDismissed;
        }
    }
}
