/*
 * Converts appointment assignments between entity and DTO, singly or as lists that keep their
 * order. User references go through UserConverter's mapping methods. The response time is ticks on
 * the entity and a nullable DateTime on the DTO.
 */
using System;
using System.Collections.Generic;
using CalendarService.DTO;
using CalendarService.EntUtil;

namespace CalendarService.Converters
{
    class AssignmentConverter
    {
        internal static AppointmentAssignmentDTO convert(AppointmentAssignment sourceEntity, int langId)
        {
            AppointmentAssignmentDTO target = new AppointmentAssignmentDTO();

            target.Id = sourceEntity.Id;
            target.AssignedTo = UserConverter.convertForMapping(sourceEntity.AssignedTo);
            target.AcceptanceType = sourceEntity.AcceptanceType;
            target.IsOptional = sourceEntity.IsOptional;
            // IsRequired is derived as the opposite of IsOptional; the reverse conversion reads
            // only IsOptional.
            target.IsRequired = !sourceEntity.IsOptional;
            target.reminderPopUpDismissed = sourceEntity.reminderPopUpDismissed;
            // Zero ticks means no response yet, which leaves RespondedOn unset on the DTO.
            if (0 != sourceEntity.RespondedOn)
            {
                target.RespondedOn = new DateTime(sourceEntity.RespondedOn);
            }
            return target;
        }

     

        /// <summary>
        /// An Id of -1 marks a new assignment, and the entity Id is then left at its default.
        /// </summary>
        internal static AppointmentAssignment convert(AppointmentAssignmentDTO sourceDTO)
        {
            AppointmentAssignment target = new AppointmentAssignment();

            if (-1 != sourceDTO.Id)
            {
                target.Id = sourceDTO.Id;
            }

            target.AssignedTo = UserConverter.convertFromMapping(sourceDTO.AssignedTo);
            target.IsOptional = sourceDTO.IsOptional;
            target.AcceptanceType = sourceDTO.AcceptanceType;
            // Every conversion from a DTO resets the reminder flag to false, whatever the DTO
            // carried.
            target.reminderPopUpDismissed = false;
            if (null != sourceDTO.RespondedOn)
            {
                target.RespondedOn = sourceDTO.RespondedOn.Value.Ticks;
            }

            return target;
        }

        /// <summary>
        /// A null list throws because foreach needs an instance; an empty list gives an empty
        /// result.
        /// </summary>
        internal static IList<AppointmentAssignmentDTO> convert(IList<AppointmentAssignment> sourceEntity, int langId)
        {
            IList<AppointmentAssignmentDTO> targetList = new List<AppointmentAssignmentDTO>();

            foreach (AppointmentAssignment entityRef in sourceEntity)
            {
                targetList.Add(convert(entityRef, langId));
            }

            return targetList;
        }

        internal static IList<AppointmentAssignment> convert(IList<AppointmentAssignmentDTO> sourceDTO)
        {
            IList<AppointmentAssignment> targetList = new List<AppointmentAssignment>();

            foreach (AppointmentAssignmentDTO dtoRef in sourceDTO)
            {
                targetList.Add(convert(dtoRef));
            }

            return targetList;
        }    
     
    }
}
