using System;
using System.Collections.Generic;
using System.Globalization;
using System.ServiceModel;
using System.Windows;
using System.Xml;
using CalendarService;
using CalendarService.Common;
using CalendarService.Filter;
using log4net;

/// <summary>
/// Service calls for the reports, through the client endpoint for the report contract in the
/// config file: the list, the column layout and the rows of a report.
/// </summary>
internal static class ReportService
{
    static readonly ILog log = LogManager.GetLogger(typeof(ReportService));

    private static readonly ChannelFactory<IReportService> factory = new ChannelFactory<IReportService>("*");

    internal static IList<Report> GetReportList()
    {
        log.Info("GetReportList");
        return Call(service => service.GetReportList());
    }

    /// <summary>
    /// One column per Column element of the report's layout, headed by its translated name and
    /// weighted by its Width.
    /// </summary>
    internal static List<ReportColumn> GetReportColumns(PredefinedReport reportId)
    {
        log.Info("GetReportSchema");
        XmlDocument schema = new XmlDocument();
        schema.LoadXml(Call(service => service.GetReportSchema(reportId)));
        List<ReportColumn> columns = new List<ReportColumn>();
        foreach (XmlNode node in schema.SelectNodes("/ReportSchema/Columns/Column"))
        {
            ReportColumn column = new ReportColumn();
            column.SetHeader(FieldResolver.ResolveField(XmlHelper.GetAttributeValue(node, "identifier")));
            column.SetBinding(XmlHelper.GetAttributeValue(node, "Binding"));
            column.SetStarWeight(double.Parse(XmlHelper.GetAttributeValue(node, "Width"), CultureInfo.InvariantCulture));
            column.SetAlignment(XmlHelper.GetAttributeValue(node, "Align") == "Right" ? HorizontalAlignment.Right : HorizontalAlignment.Left);
            columns.Add(column);
        }
        return columns;
    }

    /// <summary>
    /// All the report's rows (no filter) for the current user, in the user's time zone.
    /// </summary>
    internal static ReportData GetReportData(PredefinedReport reportId)
    {
        log.Info("GetReportData");
        long ticksDifference = DateTime.Now.Ticks - DateTime.UtcNow.Ticks;
        return new ReportData(Call(service => service.GetReportData(reportId, App.AppSettings.GetLanguageCode(), ticksDifference, new ReportFilter(), CurrentSession.GetCurrentUser().Id)));
    }

    private static T Call<T>(Func<IReportService, T> operation)
    {
        IReportService service = factory.CreateChannel();
        try
        {
            return operation(service);
        }
        finally
        {
            ContactsServiceProvider.CloseService(service);
        }
    }
}
