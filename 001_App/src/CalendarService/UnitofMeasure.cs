using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalendarService
{
    [DebuggerStepThrough]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "UnitOfMeasure", Namespace = "http://schemas.datacontract.org/2004/07/CalendarService")]
    public class UnitOfMeasure : IExtensibleDataObject
    {
        private ExtensionDataObject extensionDataField;
        private bool CanDeleteField;
        private bool IsActiveField;
        private string UnitField;
        private long UnitOfMeasureIdField;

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
        public bool IsActive
        {
            get { return this.IsActiveField; }
            set { this.IsActiveField = value; }
        }

        [DataMember]
        public string Unit
        {
            get { return this.UnitField; }
            set { this.UnitField = value; }
        }

        [DataMember]
        public long UnitOfMeasureId
        {
            get { return this.UnitOfMeasureIdField; }
            set { this.UnitOfMeasureIdField = value; }
        }
    }
}
