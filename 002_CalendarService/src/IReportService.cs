/*
 * Defines a WCF service contract for listing reports, getting a predefined report's schema and
 * getting its data, with each operation declaring CalendarServiceFault as its typed fault.
 */
using System.Collections.Generic;
using System.ServiceModel;
using CalendarService.Common;
using CalendarService.Filter;
using CalendarService.ServiceFaults;

namespace CalendarService
{
    [ServiceContract(Namespace = "CalendarService")]
    public interface IReportService
    {
        [OperationContract]
        [FaultContract(typeof(CalendarServiceFault))]
        IList<Report> GetReportList();

        [OperationContract]
        [FaultContract(typeof(CalendarServiceFault))]
        string GetReportSchema(PredefinedReport reportId);

        /// <summary>
        /// The data comes back as a single string, chosen by predefined report, language id, time
        /// zone difference, filter and user id.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CalendarServiceFault))]
        string GetReportData(PredefinedReport reportId, int langId, long timeZoneDiff, ReportFilter filter, long userId);
    }
}
