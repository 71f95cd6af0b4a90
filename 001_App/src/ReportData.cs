using System.Collections.Generic;
using System.Linq;
using System.Xml;

/// <summary>
/// A report's data as the report service returns it: &lt;ReportData&gt;&lt;Rows&gt; holding Row
/// elements whose attributes are the columns; a Row may hold child Rows.
/// </summary>
internal sealed class ReportData
{
    private readonly XmlDocument _document = new XmlDocument();

    internal ReportData(string xml)
    {
        _document.LoadXml(xml);
    }

    /// <summary>
    /// The rows directly under parent, or the top-level rows when parent is null.
    /// </summary>
    internal IEnumerable<XmlNode> GetRows(XmlNode parent)
    {
        XmlNode rows = parent ?? _document.SelectSingleNode("/ReportData/Rows");
        return rows.ChildNodes.Cast<XmlNode>();
    }
}
