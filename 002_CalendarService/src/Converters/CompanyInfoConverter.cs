/*
 * Converts company profile records between entity and DTO, in a full form and in a reference form
 * that carries only the Id. The full forms return null for null input and translate LastModifiedOn
 * between tick counts and DateTime. The reference forms expect a non-null argument and leave every
 * other field at its initial value, so the result identifies an existing company without
 * describing it.
 */
using CalendarService.DTO;
using System;
using CalendarService;

namespace CalendarService.Converters
{
    static class CompanyInfoConverter
    {
        /// <summary>
        /// A null company returns null, so callers can pass an absent company straight through.
        /// </summary>
        internal static CompanyInfoDTO convert(CompanyInfo sourceEntity)
        {
            if(sourceEntity == null){
                return null;
            }
            CompanyInfoDTO companyInfoDTO = new CompanyInfoDTO();
            companyInfoDTO.Id = sourceEntity.Id;
            companyInfoDTO.Name = sourceEntity.Name;
            companyInfoDTO.LogoImagePath = sourceEntity.LogoImagePath;
            companyInfoDTO.PhoneNumber = sourceEntity.PhoneNumber;
            companyInfoDTO.MobilePhone = sourceEntity.MobilePhone;
            companyInfoDTO.Email = sourceEntity.Email;
            companyInfoDTO.WebCalendar = sourceEntity.WebCalendar;
            companyInfoDTO.Website = sourceEntity.Website;
            companyInfoDTO.RegNumber = sourceEntity.RegNumber;
            companyInfoDTO.TIN = sourceEntity.TIN;
            companyInfoDTO.WorkingHrsStart = sourceEntity.WorkingHrsStart;
            companyInfoDTO.WorkingHrsEnd = sourceEntity.WorkingHrsEnd;
            companyInfoDTO.Line1 = sourceEntity.Line1;
            companyInfoDTO.Line2 = sourceEntity.Line2;
            companyInfoDTO.City = sourceEntity.City;
            companyInfoDTO.State = sourceEntity.State;
            companyInfoDTO.Country = sourceEntity.Country;
            companyInfoDTO.PostalCode = sourceEntity.PostalCode;
            // Stored ticks become a DateTime; 0 ticks gives DateTime.MinValue.
            companyInfoDTO.LastModifiedOn = new DateTime(sourceEntity.LastModifiedOn); ;
            companyInfoDTO.LastModifiedBy = UserConverter.convertForMapping(sourceEntity.LastModifiedBy);
            return companyInfoDTO;
        }

        /// <summary>
        /// Unlike BankAccountConverter, this keeps the client's LastModifiedOn and stores its Ticks
        /// as given.
        /// </summary>
        internal static CompanyInfo convert(CompanyInfoDTO sourceDto)
        {
            if (sourceDto == null)
            {
                return null;
            }
            CompanyInfo company = new CompanyInfo();
            // An Id of -1 marks an unsaved company, and the Id then stays at the entity's initial
            // value; any other value, including 0, is copied.
            if (-1 != sourceDto.Id) company.Id = sourceDto.Id;

            company.Name = sourceDto.Name;
            company.LogoImagePath = sourceDto.LogoImagePath;
            company.PhoneNumber = sourceDto.PhoneNumber;
            company.MobilePhone = sourceDto.MobilePhone;
            company.Email = sourceDto.Email;
            company.WebCalendar = sourceDto.WebCalendar;
            company.Website = sourceDto.Website;
            company.RegNumber = sourceDto.RegNumber;
            company.TIN = sourceDto.TIN;
            company.WorkingHrsStart = sourceDto.WorkingHrsStart;
            company.WorkingHrsEnd = sourceDto.WorkingHrsEnd;
            company.Line1 = sourceDto.Line1;
            company.Line2 = sourceDto.Line2;
            company.City = sourceDto.City;
            company.State = sourceDto.State;
            company.Country = sourceDto.Country;
            company.PostalCode = sourceDto.PostalCode;
            company.LastModifiedOn = sourceDto.LastModifiedOn.Ticks;
            company.LastModifiedBy = UserConverter.convertFromMapping(sourceDto.LastModifiedBy);
            return company;
        }

        /// <summary>
        /// Only the Id is copied, and companyInfo must be non-null because its Id is read without a
        /// check.
        /// </summary>
        internal static CompanyInfoDTO convertForRef(CompanyInfo companyInfo)
        {
            CompanyInfoDTO companyInfoDTO = new CompanyInfoDTO();
            companyInfoDTO.Id = companyInfo.Id;
            return companyInfoDTO;
        }

        /// <summary>
        /// Builds an entity stub holding just the Id for linking to an existing company; the
        /// argument must be non-null.
        /// </summary>
        internal static CompanyInfo convertFromRef(CompanyInfoDTO companyInfoDTO)
        {
            CompanyInfo companyInfo = new CompanyInfo();
            companyInfo.Id = companyInfoDTO.Id;
            return companyInfo;
        }
    }
}
