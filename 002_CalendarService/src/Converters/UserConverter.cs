/*
 * Maps between User entities and the user DTOs in both directions. The listing, detail and
 * reference forms each copy a different subset of fields off an entity. The detail form also turns
 * stored tick counts into a DateTime and hands the address to AddressConverter. The reference
 * forms go back to entities that carry only Id. The detail form goes back to a full entity whose
 * create-or-update fields hinge on an Id of -1, and no method keeps any state between calls.
 */
using System;
using System.Collections.Generic;
using CalendarService.DTO;

namespace CalendarService.Converters
{
    class UserConverter
    {
        /// <summary>
        /// Flattens the role to its RoleName string, so sourceEntity.UserRole must not be null or
        /// this throws NullReferenceException; the address and secondary phone are not copied into
        /// the listing form.
        /// </summary>
        internal static UserDTO convertForListing(User sourceEntity,int langId)
        {
            UserDTO destDto = new UserDTO();
            destDto.UserRole = sourceEntity.UserRole.RoleName;
            destDto.Id = sourceEntity.Id;
            destDto.UserName = sourceEntity.UserName;
            destDto.FirstName = sourceEntity.FirstName;
            destDto.LastName = sourceEntity.LastName;
            destDto.IsActive = sourceEntity.IsActive;
            destDto.WebCalendar = sourceEntity.WebCalendar;
            destDto.EmailId = sourceEntity.EmailId;
            destDto.PhonePrimary = sourceEntity.PhonePrimary;
            return destDto;
        }

        internal static UserDetailDTO convert(User sourceEntity)
        {
            UserDetailDTO destDto = new UserDetailDTO();
            destDto.UserRole = sourceEntity.UserRole;
            destDto.Id = sourceEntity.Id;
            destDto.UserName = sourceEntity.UserName;
            destDto.FirstName = sourceEntity.FirstName;
            destDto.LastName = sourceEntity.LastName;
            destDto.IsActive = sourceEntity.IsActive;
            destDto.WebCalendar = sourceEntity.WebCalendar;
            destDto.EmailId = sourceEntity.EmailId;
            // LastModifiedOn holds DateTime ticks (convert below writes DateTime.UtcNow.Ticks), so
            // this rebuilds the instant; the resulting DateTime has Kind Unspecified, not Utc.
            destDto.LastModifiedOn = new DateTime(sourceEntity.LastModifiedOn);
            destDto.PhonePrimary = sourceEntity.PhonePrimary;
            destDto.PhoneSecondary = sourceEntity.PhoneSecondary;

            destDto.Address = AddressConverter.convertEntity2DTO(sourceEntity.Address);

            return destDto;
        }

        internal static UserRefDTO convertForMapping(User sourceEntity)
        {
            if (sourceEntity == null)
            {
                return null;
            }

            UserRefDTO destDto = new UserRefDTO();
            destDto.Id = sourceEntity.Id;
            // FullName joins the names with one space, so an empty LastName leaves a trailing
            // space: "Ann" and "" give "Ann ".
            destDto.FullName = sourceEntity.FirstName + " " + sourceEntity.LastName;
            destDto.EmailId = sourceEntity.EmailId;
            return destDto;
        }

        internal static IList<UserRefDTO> convertForMapping(IList<User> sourceEntity)
        {
            if (sourceEntity == null)
            {
                return null;
            }

            IList<UserRefDTO> destDto = new List<UserRefDTO>();
            UserRefDTO dto;
            foreach (User e in sourceEntity)
            {
                // Inactive users are dropped, so three users with one inactive give a list of two;
                // a null element in the list throws here.
                if (!e.IsActive) continue;
                dto = new UserRefDTO();
                dto.Id = e.Id;
                dto.FullName = e.FirstName + " " + e.LastName;
                dto.EmailId = e.EmailId;
                destDto.Add(dto);
            }
            return destDto;
        }

        internal static User convertFromMapping(UserRefDTO sourceDto)
        {
            if (sourceDto == null)
            {
                return null;
            }

            // Only Id is set; the result stands for a reference to an existing user, with every
            // other field left at its default.
            User entity = new User();
            entity.Id = sourceDto.Id;
            return entity;
        }

        internal static IList<User> convertFromMapping(IList<UserRefDTO> sourceDto)
        {
            if (sourceDto == null)
            {
                return null;
            }

            IList<User> entity = new List<User>();
            User dto;
            foreach (UserRefDTO e in sourceDto)
            {
                dto = new User();
                dto.Id = e.Id;
                entity.Add(dto);
            }
            return entity;
        }

        internal static User convert(UserDetailDTO sourceDTO)
        {
            User destEntity = new User();
            // An Id of -1 marks a new user: it gets a fresh CreatedOn, is forced active whatever
            // the DTO says, and keeps Id at its default of 0.
            if (sourceDTO.Id == -1)
            {
                destEntity.CreatedBy = null;
                destEntity.CreatedOn = DateTime.UtcNow.Ticks;
                destEntity.IsActive = true;
                destEntity.Password = sourceDTO.Password;
            }
            else
            {
                // For an existing user, CreatedOn and CreatedBy stay at their defaults on this new
                // object.
                destEntity.Id = sourceDTO.Id;
                destEntity.IsActive = sourceDTO.IsActive;
            }
            destEntity.UserRole = sourceDTO.UserRole;
            destEntity.UserName = sourceDTO.UserName;
            destEntity.FirstName = sourceDTO.FirstName;
            destEntity.LastName = sourceDTO.LastName;
            // Password is copied for existing users too, but the mapping writes it only for a new
            // user; ChangePassword changes a stored one.
            destEntity.Password = sourceDTO.Password;
            // Set on every call, so each conversion stamps the current UTC time as ticks.
            destEntity.LastModifiedOn = DateTime.UtcNow.Ticks;
            destEntity.WebCalendar = sourceDTO.WebCalendar;
            destEntity.EmailId = sourceDTO.EmailId;
            destEntity.Address = AddressConverter.convertDTO2Entity(sourceDTO.Address);
            destEntity.PhonePrimary = sourceDTO.PhonePrimary;
            destEntity.PhoneSecondary = sourceDTO.PhoneSecondary;

            return destEntity;
        }
    }
}
