using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalendarService
{
    [DebuggerStepThrough]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "TaxCode", Namespace = "http://schemas.datacontract.org/2004/07/CalendarService")]
    public class TaxCode : IExtensibleDataObject
    {
        private ExtensionDataObject extensionDataField;
        private bool CanDeleteField;
        private string CodeNameField;
        private Country CountryField;
        private string DescriptionField;
        private TaxCode[] GroupTaxField;
        private bool IsActiveField;
        private bool IsUsedInGroupTaxField;
        private string TaxAgencyField;
        private long TaxCodeIdField;
        private double TaxRateField;

        public ExtensionDataObject ExtensionData
        {
            get { return this.extensionDataField; }
            set { this.extensionDataField = value; }
        }

        [DataMember]
        public bool CanDelete
        {
            get { return this.CanDeleteField; }
            set { this.CanDeleteField = value; }
        }

        [DataMember]
        public string CodeName
        {
            get { return this.CodeNameField; }
            set { this.CodeNameField = value; }
        }

        [DataMember]
        public Country Country
        {
            get { return this.CountryField; }
            set { this.CountryField = value; }
        }

        [DataMember]
        public string Description
        {
            get { return this.DescriptionField; }
            set { this.DescriptionField = value; }
        }

        [DataMember]
        public TaxCode[] GroupTax
        {
            get { return this.GroupTaxField; }
            set { this.GroupTaxField = value; }
        }

        [DataMember]
        public bool IsActive
        {
            get { return this.IsActiveField; }
            set { this.IsActiveField = value; }
        }

        [DataMember]
        public bool IsUsedInGroupTax
        {
            get { return this.IsUsedInGroupTaxField; }
            set { this.IsUsedInGroupTaxField = value; }
        }

        [DataMember]
        public string TaxAgency
        {
            get { return this.TaxAgencyField; }
            set { this.TaxAgencyField = value; }
        }

        [DataMember]
        public long TaxCodeId
        {
            get { return this.TaxCodeIdField; }
            set { this.TaxCodeIdField = value; }
        }

        [DataMember]
        public double TaxRate
        {
            get { return this.TaxRateField; }
            set { this.TaxRateField = value; }
        }
    }
}
