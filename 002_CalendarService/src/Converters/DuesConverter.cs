/*
 * Converts dues records between the entity, which stores dates as ticks, and the DTO, which
 * carries DateTime values. The DTO direction also maps the last-modifying user when one is set.
 * The entity direction copies contact, amount and reference fields and leaves audit fields alone.
 */
using System;
using CalendarService.DTO;

namespace CalendarService.Converters
{
    static class DuesConverter
    {
        /// <summary>
        /// Both dates are rebuilt from ticks, so a stored 0 shows as DateTime.MinValue.
        /// </summary>
        internal static DuesDTO convertToDetailDTO(Dues sourceEntity)
        {
            DuesDTO duestDo = new DuesDTO();
            duestDo.Id = sourceEntity.Id;
            duestDo.CustomerName = sourceEntity.CustomerName;
            duestDo.ContactName = sourceEntity.ContactName;
            duestDo.TransactionType = sourceEntity.TransactionType;
            duestDo.DueAmount = sourceEntity.DueAmount;
            duestDo.DueDateTime = new DateTime(sourceEntity.DueDateTime);
            duestDo.Completed = sourceEntity.Completed;
            duestDo.ContactPhoneNumber = sourceEntity.ContactPhoneNumber;
            duestDo.ContactEmailId = sourceEntity.ContactEmailId;
            duestDo.DuesSourceType = sourceEntity.DuesSourceType;
            duestDo.ReferenceNo = sourceEntity.ReferenceNo;
            duestDo.LastModifiedOn = new DateTime(sourceEntity.LastModifiedOn);
            // When the entity has no modifier, LastModifiedBy stays unset on the DTO and
            // UserConverter is not called with null.
            if (sourceEntity.LastModifiedBy != null)
            {
                duestDo.LastModifiedBy = UserConverter.convertForMapping(sourceEntity.LastModifiedBy);
            }
            return duestDo;
        }

        /// <summary>
        /// An Id of -1 marks a new dues record, and the Id then stays at the entity's initial
        /// value; LastModifiedOn and LastModifiedBy are not set here.
        /// </summary>
        internal static Dues convert(DuesDTO sourceDto)
        {
            Dues duesEntity = new Dues();
            if (-1 != sourceDto.Id) duesEntity.Id = sourceDto.Id;
            duesEntity.CustomerName = sourceDto.CustomerName;
            duesEntity.ContactName = sourceDto.ContactName;
            duesEntity.TransactionType = sourceDto.TransactionType;
            duesEntity.DueAmount = sourceDto.DueAmount;
            // The DateTime is stored as its tick count, so a round trip through convertToDetailDTO
            // gives back the same instant.
            duesEntity.DueDateTime = sourceDto.DueDateTime.Ticks;
            duesEntity.Completed = sourceDto.Completed;
            duesEntity.ReferenceNo = sourceDto.ReferenceNo;
            duesEntity.ContactPhoneNumber = sourceDto.ContactPhoneNumber;
            duesEntity.ContactEmailId = sourceDto.ContactEmailId;
            duesEntity.DuesSourceType = sourceDto.DuesSourceType;
            duesEntity.ReferenceNo = sourceDto.ReferenceNo;
            return duesEntity;
        }
    }
}
