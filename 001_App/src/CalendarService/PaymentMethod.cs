using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalendarService
{
    [DebuggerStepThrough]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "PaymentMethod", Namespace = "http://schemas.datacontract.org/2004/07/CalendarService")]
    public class PaymentMethod : IExtensibleDataObject
    {
        private ExtensionDataObject extensionDataField;
        private bool CanDeleteField;
        private string DisplayName_ENField;
        private string DisplayName_ESField;
        private string DisplayName_FRField;
        private bool IsActiveField;
        private bool IsDefaultField;
        private long PaymentMethodIdField;
        private string PaymentNameField;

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
        public string DisplayName_EN
        {
            get { return this.DisplayName_ENField; }
            set { this.DisplayName_ENField = value; }
        }

        [DataMember]
        public string DisplayName_ES
        {
            get { return this.DisplayName_ESField; }
            set { this.DisplayName_ESField = value; }
        }

        [DataMember]
        public string DisplayName_FR
        {
            get { return this.DisplayName_FRField; }
            set { this.DisplayName_FRField = value; }
        }

        [DataMember]
        public bool IsActive
        {
            get { return this.IsActiveField; }
            set { this.IsActiveField = value; }
        }

        [DataMember]
        public bool IsDefault
        {
            get { return this.IsDefaultField; }
            set { this.IsDefaultField = value; }
        }

        [DataMember]
        public long PaymentMethodId
        {
            get { return this.PaymentMethodIdField; }
            set { this.PaymentMethodIdField = value; }
        }

        [DataMember]
        public string PaymentName
        {
            get { return this.PaymentNameField; }
            set { this.PaymentNameField = value; }
        }
    }
}
