/*
 * Copies an email domain's SMTP settings between entity and DTO field by field; the only renamed
 * field is the entity's IsSSL flag, which maps to the DTO's SSL flag.
 */
using CalendarService.DTO;

namespace CalendarService.Converters
{
    class DomainInfoConverter
    {
        /// <summary>
        /// Each field maps one to one, so a field added to both types needs a line in both methods.
        /// The source must be non-null.
        /// </summary>
        internal static DomainInfoDTO convert(DomainInfo sourceEntity)
        {
            DomainInfoDTO dto = new DomainInfoDTO();
            dto.DomainId = sourceEntity.DomainId;
            dto.EmailDomain = sourceEntity.EmailDomain;
            dto.SMTPServer = sourceEntity.SMTPServer;
            dto.SMTPPort = sourceEntity.SMTPPort;
            dto.SSL = sourceEntity.IsSSL;
            return dto;
        }

        internal static DomainInfo convert(DomainInfoDTO sourceDTO)
        {
            DomainInfo domainInfo = new DomainInfo();
            domainInfo.DomainId = sourceDTO.DomainId;
            domainInfo.EmailDomain = sourceDTO.EmailDomain;
            domainInfo.SMTPServer = sourceDTO.SMTPServer;
            domainInfo.SMTPPort = sourceDTO.SMTPPort;
            domainInfo.IsSSL = sourceDTO.SSL;
            return domainInfo;
        }
    }
}
