using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalendarService
{
    [DebuggerStepThrough]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "TransactionType", Namespace = "http://schemas.datacontract.org/2004/07/CalendarService")]
    public class TransactionType : IExtensibleDataObject
    {
        private ExtensionDataObject extensionDataField;
        private string DisplayName_ENField;
        private string DisplayName_ESField;
        private string DisplayName_FRField;
        private bool IsActiveField;
        private bool IsDefaultField;
        private long TransactionTypeIdField;
        private string TxnTypeField;
        private string TypeNameField;

        public ExtensionDataObject ExtensionData
        {
            get { return this.extensionDataField; }
            set { this.extensionDataField = value; }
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
        public long TransactionTypeId
        {
            get { return this.TransactionTypeIdField; }
            set { this.TransactionTypeIdField = value; }
        }

        [DataMember]
        public string TxnType
        {
            get { return this.TxnTypeField; }
            set { this.TxnTypeField = value; }
        }

        [DataMember]
        public string TypeName
        {
            get { return this.TypeNameField; }
            set { this.TypeNameField = value; }
        }
    }
}
