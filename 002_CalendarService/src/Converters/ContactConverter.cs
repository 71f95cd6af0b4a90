/*
 * Converts contacts between the Contact entity and the DTO shapes the service returns: a full
 * detail DTO, a list DTO, and a small reference DTO used when contacts are attached to records
 * such as appointments. Conversion from the detail DTO stamps times in UTC ticks. Conversion from
 * a reference rebuilds only an entity carrying the Id. The list form of convertForRef drops
 * inactive contacts, while the single form converts whatever it is given.
 */
using System;
using System.Collections.Generic;
using CalendarService.DTO;
using CalendarService.EntUtil;

namespace CalendarService.Converters
{
    static class ContactConverter
    {
        
        internal static ContactDetailDTO convertEntity2DetailDTO(Contact sourceEntity)
        {
            ContactDetailDTO target = new ContactDetailDTO();

            target.Id = sourceEntity.Id;
            target.FirstName = sourceEntity.FirstName;
            target.LastName = sourceEntity.LastName;
            target.TIN = sourceEntity.TIN;
            target.CST = sourceEntity.CST;
            // A contact without an address leaves the DTO Address unset; LastModifiedBy below has
            // no such check and is passed to UserConverter as is.
            if (sourceEntity.Address != null)
            {
                target.Address = AddressConverter.convertEntity2DTO(sourceEntity.Address);
            }
            target.ContactType = sourceEntity.ContactType;
            target.Email = sourceEntity.Email;
            target.Company = sourceEntity.Company;            
            target.Website = sourceEntity.Website;
            target.WebCalendar = sourceEntity.WebCalendar;
            target.Url = sourceEntity.Url;
            target.LastModifiedBy = UserConverter.convertForMapping(sourceEntity.LastModifiedBy);
            target.LastModifiedOn = new DateTime( sourceEntity.LastModifiedOn);
            target.Notes = sourceEntity.Notes;
            target.PhonePrimary = sourceEntity.PhonePrimary;
            target.PhoneSecondary = sourceEntity.PhoneSecondary;
            target.IsActive = sourceEntity.IsActive;
            return target;
        }
        internal static Contact convertDTO2Entity(ContactDetailDTO sourceDto)
        {
            Contact target = new Contact();

            // An Id of -1 marks a new contact: CreatedOn is set to the current UTC ticks and
            // CreatedBy to null. An existing contact gets only its Id here, so CreatedOn stays at
            // its default on this entity.
            if (sourceDto.Id == -1)
            {
                target.CreatedBy = null;
                target.CreatedOn = DateTime.UtcNow.Ticks;
            }
            else
            {
                target.Id = sourceDto.Id;
            }

            target.FirstName = sourceDto.FirstName;
            target.LastName = sourceDto.LastName;
            target.TIN = sourceDto.TIN;
            target.CST = sourceDto.CST;
            target.ContactType = sourceDto.ContactType;
            target.Email = sourceDto.Email;
            target.Url = sourceDto.Url;
            target.WebCalendar = sourceDto.WebCalendar;
            target.IsActive = sourceDto.IsActive;
            // LastModifiedOn is always the time of conversion, not a value from the DTO; the DTO's
            // Address is not copied.
            target.LastModifiedBy = null;
            target.LastModifiedOn = DateTime.UtcNow.Ticks;
            target.Notes = sourceDto.Notes;
            target.PhonePrimary = sourceDto.PhonePrimary;
            target.PhoneSecondary = sourceDto.PhoneSecondary;
            target.Company = sourceDto.Company;
            target.Website = sourceDto.Website;
            return target;
        }
        /// <summary>
        /// ContactType is dereferenced for both its id and its name, so it must not be null.
        /// FullName joins first and last name with a space; for example, A and B give "A B".
        /// </summary>
        internal static ContactDTO convertEntity2DTO(Contact sourceEntity, int langId)
        {
            ContactDTO target = new ContactDTO();

            target.Id = sourceEntity.Id;
            target.ContactTypeId = sourceEntity.ContactType.ContactTypeId;
            target.ContactType = sourceEntity.ContactType.TypeName;
            target.FirstName = sourceEntity.FirstName;
            target.LastName = sourceEntity.LastName;
            target.FullName = sourceEntity.FirstName + " " + sourceEntity.LastName;

            target.TIN = sourceEntity.TIN;
            target.CST = sourceEntity.CST;
            target.Email = sourceEntity.Email;
            target.PhonePrimary = sourceEntity.PhonePrimary;
            target.IsActive = sourceEntity.IsActive;
            return target;
        }

        internal static ContactRefDTO convertForRef(Contact sourceEntity)
        {
            ContactRefDTO target = new ContactRefDTO();

            target.Id = sourceEntity.Id;
            target.FullName = sourceEntity.FirstName + " " + sourceEntity.LastName;
            target.TIN = sourceEntity.TIN;
            target.Email=sourceEntity.Email;
            target.PhonePrimary = sourceEntity.PhonePrimary;
            target.PhoneSecondary = sourceEntity.PhoneSecondary;
            target.ContactType = sourceEntity.ContactType;
            return target;
        }

        /// <summary>
        /// Unlike the single-contact overload, this skips inactive contacts, so the result can be
        /// shorter than the input. It builds each DTO field by field instead of calling that
        /// overload.
        /// </summary>
        internal static  List<ContactRefDTO> convertForRef(IList<Contact> sourceEntityList)
        {
            List<ContactRefDTO> targetList = new List<ContactRefDTO>();
            ContactRefDTO targetDTO;
            foreach (Contact entityRef in sourceEntityList)
            {
                if (entityRef.IsActive)
                {
                    targetDTO = new ContactRefDTO();
                    targetDTO.Id = entityRef.Id;
                    targetDTO.FullName = entityRef.FirstName + " " + entityRef.LastName;
                    targetDTO.TIN = entityRef.TIN;
                    targetDTO.Email = entityRef.Email;                    
                    targetDTO.PhonePrimary = entityRef.PhonePrimary;
                    targetDTO.PhoneSecondary = entityRef.PhoneSecondary;
                    targetDTO.ContactType = entityRef.ContactType;
                    targetList.Add(targetDTO);
                }
            }
            return targetList;
        }

        /// <summary>
        /// An Id of -1 gives null, meaning no contact. Any other id gives a new Contact with only
        /// Id set and every other field at its default.
        /// </summary>
        internal static Contact convertFromRef(ContactRefDTO sourceDto)
        {
            Contact target = null;
            if (sourceDto.Id != -1)
            {
                target = new Contact();
                target.Id = sourceDto.Id;
            }
            return target;
        }
                

    }
}
