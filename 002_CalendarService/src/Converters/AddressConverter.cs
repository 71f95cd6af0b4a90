/*
 * Copies address fields between the Address entity and AddressDTO in both directions; a null input
 * gives null in either direction.
 */
using System;
using CalendarService.DTO;
using CalendarService.EntUtil;

namespace CalendarService.Converters
{
    static class AddressConverter
    {
        internal static AddressDTO convertEntity2DTO(Address sourceEntity)
        {
            if (sourceEntity == null)
            {
                return null;
            }
            AddressDTO target = new AddressDTO();

            target.AddressId = sourceEntity.AddressId;
            target.Line1 = sourceEntity.Line1;
            target.Line2 = sourceEntity.Line2;
            target.City = sourceEntity.City;
            target.State = sourceEntity.State;
            target.Country = sourceEntity.Country;
            target.PostalCode = sourceEntity.PostalCode;
            // LastModifiedOn is stored as ticks on the entity, and new DateTime(ticks) rebuilds
            // it.
            target.LastModifiedOn = new DateTime(sourceEntity.LastModifiedOn);
            target.IsActive = sourceEntity.IsActive;
            return target;
        }
        /// <summary>
        /// AddressId and LastModifiedOn are not copied back, so the new entity keeps their default
        /// values and the caller must set any id.
        /// </summary>
        internal static Address convertDTO2Entity(AddressDTO sourceDto)
        {
            if (sourceDto == null)
            {
                return null;
            }
            Address target = new Address();

            target.Line1 = sourceDto.Line1;
            target.Line2 = sourceDto.Line2;
            target.City = sourceDto.City;
            target.State = sourceDto.State;
            target.Country = sourceDto.Country;
            target.PostalCode = sourceDto.PostalCode;
            target.IsActive = sourceDto.IsActive;
            return target;
        }    
    
    }
}
