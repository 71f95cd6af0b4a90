/*
 * Fault data for the service, serialized under the "CalendarService" data contract namespace with
 * three members: error code, service name and problem type.
 */
using System;
using System.Runtime.Serialization;

namespace CalendarService.ServiceFaults
{
    [DataContract(Namespace = "CalendarService")]
    public class CalendarServiceFault
    {
        private string serviceName;
        private string problemType;
        private long errorCode;

        /// <summary>
        /// The optional exception is accepted but not stored, so its details never reach the
        /// serialized fault.
        /// </summary>
        public CalendarServiceFault(string serviceName, string problemType, long errorCode, Exception e = null)
        {
            this.serviceName = serviceName;
            this.problemType = problemType;
            this.errorCode = errorCode;            
        }

        /// <summary>
        /// Each DataMember property reads and writes its private backing field, so the values set
        /// by the constructor are the ones serialized.
        /// </summary>
        [DataMember]
        public long ErrorCode { get { return errorCode; } set { errorCode = value; } }

        [DataMember]
        public string ServiceName { get { return serviceName; } set { serviceName = value; } }

        [DataMember]
        public string ProblemType { get { return problemType; } set { problemType = value; } }
    }
}
