using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalendarService
{
    [DebuggerStepThrough]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "TaskStatus", Namespace = "http://schemas.datacontract.org/2004/07/CalendarService")]
    public class TaskStatus : AbstractStatus
    {
    }
}
