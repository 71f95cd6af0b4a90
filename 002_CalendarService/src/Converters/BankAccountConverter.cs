/*
 * Maps bank accounts both ways between the stored entity, which keeps timestamps as tick counts,
 * and the DTO, which carries DateTime values and user mappings. Reading an entity copies its
 * fields and rebuilds dates from ticks. Writing back stamps the current UTC time as the
 * modification time and resolves user references through UserConverter.
 */
using System;
using CalendarService.DTO;

namespace CalendarService.Converters
{
    static class BankAccountConverter
    {
        /// <summary>
        /// Tick counts become DateTime values through the DateTime(long) constructor, so a stored 0
        /// comes out as DateTime.MinValue.
        /// </summary>
        internal static BankAccountDTO convert(BankAccount sourceEntity)
        {
            BankAccountDTO bankAccountDTO = new BankAccountDTO();
            bankAccountDTO.Id = sourceEntity.Id;
            bankAccountDTO.AccountNumber = sourceEntity.AccountNumber;
            bankAccountDTO.BankAccountType = sourceEntity.BankAccountType;
            bankAccountDTO.BankAddress = sourceEntity.BankAddress;
            bankAccountDTO.BankName = sourceEntity.BankName;
            bankAccountDTO.IFSCCode = sourceEntity.IFSCCode;
            bankAccountDTO.IsDefault = sourceEntity.IsDefault;
            // Audit users are reduced to UserConverter's mapping form, not copied in full.
            bankAccountDTO.LastModifiedBy = UserConverter.convertForMapping(sourceEntity.LastModifiedBy);
            bankAccountDTO.LastModifiedOn = new DateTime(sourceEntity.LastModifiedOn);
            bankAccountDTO.SWIFTCode = sourceEntity.SWIFTCode;
            bankAccountDTO.IsActive = sourceEntity.IsActive;
            bankAccountDTO.CreatedOn = new DateTime(sourceEntity.CreatedOn);
            bankAccountDTO.CreatedBy = UserConverter.convertForMapping(sourceEntity.CreatedBy);
            return bankAccountDTO;
        }

        /// <summary>
        /// The client's LastModifiedOn is never read; the server clock is used instead.
        /// </summary>
        internal static BankAccount convert(BankAccountDTO sourceDto)
        {
            BankAccount bankAccount = new BankAccount();
            // An Id of 0 or less means a new account (the client sends 0), so creation time and
            // creator are set only here; for existing accounts they are left unset on the returned entity.
            if (sourceDto.Id <= 0)
            {
                // CreatedOn comes from the same UTC tick clock as LastModifiedOn below, so a new
                // account gets matching stamps from one conversion.
                bankAccount.CreatedOn = DateTime.UtcNow.Ticks;
                bankAccount.CreatedBy = Converters.UserConverter.convertFromMapping(sourceDto.CreatedBy);
            }
            else
            {
                bankAccount.Id = sourceDto.Id;
            }

            bankAccount.AccountNumber = sourceDto.AccountNumber;
            bankAccount.BankAccountType = sourceDto.BankAccountType;
            bankAccount.BankAddress = sourceDto.BankAddress;
            bankAccount.BankName = sourceDto.BankName;
            bankAccount.IFSCCode = sourceDto.IFSCCode;
            bankAccount.IsDefault = sourceDto.IsDefault;
            bankAccount.LastModifiedBy = UserConverter.convertFromMapping(sourceDto.LastModifiedBy);
            // The stamp is the moment of conversion in UTC ticks, whatever time the DTO carried.
            bankAccount.LastModifiedOn = DateTime.UtcNow.Ticks;
            bankAccount.SWIFTCode = sourceDto.SWIFTCode;
            bankAccount.IsActive = sourceDto.IsActive;
            return bankAccount;
        }
    }
}
