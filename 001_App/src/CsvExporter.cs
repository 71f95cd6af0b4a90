using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using System.Xml;
using log4net;

/// <summary>
/// Writes the report columns and rows to a comma separated file.
/// </summary>
internal sealed class CsvExporter
{
    private List<ReportColumn> _headerInfo;
    static readonly ILog log = LogManager.GetLogger("PrintHandler");

    /// <summary>
    /// The method that kicks off the export.
    /// </summary>
    /// <param name="headerInfo">The columns to write.</param>
    /// <param name="data">The rows to write.</param>
    /// <param name="filePath">The file to write to.</param>
    /// <returns>false if writing fails, otherwise true.</returns>
    internal bool ExportCsv(List<ReportColumn> headerInfo, ReportData data, String filePath)
    {
      try
      {
        _headerInfo = headerInfo;

        StringBuilder content = new StringBuilder();

        // Add header row
        for (int i = 0; i < headerInfo.Count; i++)
        {
          content.Append(_headerInfo[i].GetHeader());
          if (i < headerInfo.Count - 1)
            content.Append(',');
        }
        content.AppendLine();

        // For each row, add the content
        foreach (XmlNode row in data.GetRows(null))
        {
          PrintRecord(content, row);
        }

        // Overwrites any existing file. Any error on the way is logged and reported as false.
        System.IO.File.WriteAllText(filePath, content.ToString());
      }
      catch (Exception e)
      {
        log.Error("Error in Printing", e);
        return false;
      }
      return true;
    }

    /// <summary>
    /// Writes the parent line before its children, which is the reverse of the printed table's
    /// order. Null rows write nothing.
    /// </summary>
    private void PrintRecord(StringBuilder content, XmlNode row)
    {
      if (row != null)
      {
        // Add data columns
        for (int i = 0; i < _headerInfo.Count; i++)
        {
          content.Append(GetValue(row, _headerInfo[i].GetBinding()));
          if (i < _headerInfo.Count - 1)
            content.Append(',');
        }
        content.AppendLine();

        // Add children rows
        foreach (XmlNode childRow in row.ChildNodes)
        {
          PrintRecord(content, childRow);
        }
      }
    }

    private string GetValue(XmlNode row, string dataAttribute)
    {
      XmlAttribute dataAttributeElement = row.Attributes[dataAttribute];
      if (dataAttributeElement != null && !string.IsNullOrWhiteSpace(dataAttributeElement.Value))
      {
        // Quotes are removed and newlines become a literal \n, so each record stays on one line.
        // For example, He said "hi" becomes He said hi. The value is quoted, so a comma in it
        // (1,250.00) stays in its column.
        return "\"" + dataAttributeElement.Value.Replace("\"", string.Empty).Replace(Environment.NewLine, "\\n") + "\"";
      }
      return string.Empty;
    }
}
