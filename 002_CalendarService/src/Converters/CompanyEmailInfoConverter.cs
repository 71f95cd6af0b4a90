/*
 * Copies the company email id, EmailId and password field for field between CompanyEmailInfo and
 * CompanyEmailDTO, in both directions. There is no null check on the source, so a null argument
 * throws.
 */
using CalendarService.DTO;
using CalendarService.EntUtil;

namespace CalendarService.Converters
{
    class CompanyEmailInfoConverter
    {
        internal static CompanyEmailDTO convert(CompanyEmailInfo sourceEntity)
        {
            CompanyEmailDTO target = new CompanyEmailDTO();

            target.CompanyEmailId = sourceEntity.CompanyEmailId;
            target.EmailId = sourceEntity.EmailId;
            target.EmailPassword = sourceEntity.EmailPassword;

            return target;
        }

        internal static CompanyEmailInfo convert(CompanyEmailDTO sourceDTO)
        {
            CompanyEmailInfo target = new CompanyEmailInfo();

            target.CompanyEmailId = sourceDTO.CompanyEmailId;
            target.EmailId = sourceDTO.EmailId;
            target.EmailPassword = sourceDTO.EmailPassword;

            return target;
        }

    }
}
