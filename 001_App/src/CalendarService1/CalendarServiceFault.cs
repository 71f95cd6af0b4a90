using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalendarService1
{
    [DebuggerStepThrough]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "CalendarServiceFault", Namespace = "CalendarService")]
    public class CalendarServiceFault : IExtensibleDataObject
    {
        private ExtensionDataObject extensionDataField;
        private long ErrorCodeField;
        private string ProblemTypeField;
        private string ServiceNameField;

        public ExtensionDataObject ExtensionData
        {
            get { return this.extensionDataField; }
            set { this.extensionDataField = value; }
        }

        [DataMember]
        public long ErrorCode
        {
            get { return this.ErrorCodeField; }
            set { this.ErrorCodeField = value; }
        }

        [DataMember]
        public string ProblemType
        {
            get { return this.ProblemTypeField; }
            set { this.ProblemTypeField = value; }
        }

        [DataMember]
        public string ServiceName
        {
            get { return this.ServiceNameField; }
            set { this.ServiceNameField = value; }
        }
    }
}
