/*
 * Carries a bank account across the service boundary as a data contract, and only members marked
 * DataMember are serialized, covering the account details and the audit fields.
 */
using System;
using System.Runtime.Serialization;

namespace CalendarService.DTO
{
    /// <summary>
    /// This class represents the data transfer object using for Bank Account module
    /// </summary>
    [DataContract]
    public class BankAccountDTO
    {
        [DataMember]
        public Int64 Id { get; set; }
        [DataMember]
        public String BankAccountType { get; set; }
        [DataMember]
        public String AccountNumber { get; set; }
        [DataMember]
        public String BankName { get; set; }
        [DataMember]
        public String IFSCCode { get; set; }
        [DataMember]
        public String SWIFTCode { get; set; }
        [DataMember]
        public String BankAddress { get; set; }
        [DataMember]
        public Boolean IsDefault { get; set; }


        // Internal properties
        [DataMember]
        public UserRefDTO CreatedBy { get; set; }
        /// <summary>
        /// DataEntity keeps CreatedOn and LastModifiedOn as Int64 ticks, while here they travel as
        /// DateTime values.
        /// </summary>
        [DataMember]
        public DateTime CreatedOn { get; set; }
        [DataMember]
        public UserRefDTO LastModifiedBy { get; set; }
        [DataMember]
        public DateTime LastModifiedOn { get; set; }
        [DataMember]
        public Boolean IsActive { get; set; }

    }

}
