using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalendarService
{
    [DebuggerStepThrough]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "TaskType", Namespace = "http://schemas.datacontract.org/2004/07/CalendarService")]
    public class TaskType : IExtensibleDataObject
    {
        private ExtensionDataObject extensionDataField;
        private bool CanDeleteField;
        private string DisplayName_ENField;
        private string DisplayName_ESField;
        private string DisplayName_FRField;
        private bool IsActiveField;
        private bool IsDefaultField;
        private long TypeIdField;
        private string TypeNameField;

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
        public long TypeId
        {
            get { return this.TypeIdField; }
            set { this.TypeIdField = value; }
        }

        [DataMember]
        public string TypeName
        {
            get { return this.TypeNameField; }
            set { this.TypeNameField = value; }
        }
    }
}
