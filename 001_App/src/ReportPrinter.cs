using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Xml;
using System.Printing;
using App;
using CalendarService;
using log4net;

/// <summary>
/// Handles a print request by building up a FlowDocument that lays out the
/// report rows in a table. The document is sent to the printer the user
/// selects.
/// </summary>
internal sealed class ReportPrinter
{
    private List<ReportColumn> _headerInfo;

    static readonly ILog log = LogManager.GetLogger("PrintHandler");

    /// <summary>
    /// The method that kicks off the print process.
    /// </summary>
    /// <param name="headerInfo">The columns to print.</param>
    /// <param name="data">The rows to print.</param>
    /// <param name="title">The title of the report.</param>
    /// <param name="subTitle">The sub title of the report.</param>
    /// <param name="category">The category to print.</param>
    /// <returns>false if printing fails, otherwise true.</returns>
    internal bool PrintReport(List<ReportColumn> headerInfo, ReportData data, String title, String subTitle, String category)
    {
        // CreateTableWithRows reads the columns from this field rather than from a parameter.
        _headerInfo = headerInfo;
        PrintDialog printDialog;
        // Prompt them with a print dialog so they can select a printer to print
        // to.
        try
        {
            printDialog = new PrintDialog();

            // ShowDialog returns false on cancel. A cancelled dialog therefore prints nothing and
            // still returns true.
            if (printDialog.ShowDialog().Value)
            {
                double width = printDialog.PrintableAreaWidth;
                double height = printDialog.PrintableAreaHeight;
                // The page is sized to the printable area, so the document is laid out within what
                // the printer can mark.
                printDialog.PrintTicket.PageMediaSize = new PageMediaSize(width, height);

                FlowDocument document = BuildDocument(headerInfo, data, title, subTitle, category, width, height);
                InvoicePaginator paginator = new InvoicePaginator(document, null);

                StringBuilder builder = new StringBuilder();
                // The localized format receives the title as {0}, an empty string as {1} and the
                // subtitle as {2}. The result names the print job.
                builder.AppendFormat(LocalizedStrings.GetText2130847570(), title, string.Empty, subTitle);
                printDialog.PrintDocument(paginator, builder.ToString());
            }
        }
        catch (Exception e)
        {
            log.Error("Error in Printing", e);
            return false;
        }

        return true;
    }

    /// <summary>
    /// This function gets the document size which has to be taken i account during the Printing process
    /// </summary>
    /// <param name="printDialog"></param>
    /// <returns></returns>
    public static Size GetPrintableSize(PrintDialog printDialog)
    {
        double width, height;
        Size size = new Size();
        if (printDialog.PrintTicket.PageMediaSize.Width != null)
        {
          width = (double)printDialog.PrintTicket.PageMediaSize.Width;
            height = (double)printDialog.PrintTicket.PageMediaSize.Height;
        }
        else
        {
            // Use the imageable area of the printer if paper size isn't specified
            PrintQueue pq = printDialog.PrintQueue;
            PageImageableArea area = pq.GetPrintCapabilities().PageImageableArea;
            width = area.ExtentWidth;
            height = area.ExtentHeight;
        }
        if (printDialog.PrintTicket.PageOrientation == PageOrientation.Landscape)
        {
            size.Width = height;
            size.Height = width;
        }
        else
        {
            size.Width = width;
            size.Height = height;
        }
        return size;
    }

    /// <summary>
    /// Columns with a star weight of zero or less are left out of both the header and the body,
    /// which keeps cells aligned with columns. Weights 2, 0 and 1 give two columns sharing the
    /// width 2:1.
    /// </summary>
    private Table CreateTableWithRows(ReportData data, double width)
    {
      log.Info("PrintHandler: CreateTableWithRows: Entered");

      Table table = new Table();
      table.BorderBrush = Brushes.Black;
      table.BorderThickness = new Thickness(1, 1, 1, 1);
    
        TableRowGroup rowGroup = new TableRowGroup();
        table.RowGroups.Add(rowGroup);

        // Add header
        TableRow headerRow = new TableRow();
        headerRow.Background = (Brush)CurrentApp.GetInstance().FindResource("WarmGrayStatic");
        rowGroup.Rows.Add(headerRow);

        // Create header row definition
        TableColumn headerInfoColumn;
        TableCell headerInfoCell;
        Thickness padding = new Thickness(0, 0, 1, 0);

        for (int i = 0; i < _headerInfo.Count; i++)
        {
          if (_headerInfo[i].GetStarWeight() > 0)
          {
            headerInfoColumn = new TableColumn();
            table.Columns.Add(headerInfoColumn);
            headerInfoColumn.Width = new GridLength(_headerInfo[i].GetStarWeight(), GridUnitType.Star);

            TextBlock headerInfoText = CellEventHelper.CreateTextBlock(_headerInfo[i].GetHeader(), _headerInfo[i].GetAlignment(), 11);

            headerInfoText.FontWeight = FontWeights.SemiBold;
            headerInfoText.Padding = padding;
            headerInfoText.TextWrapping = TextWrapping.Wrap;

            headerInfoCell = new TableCell(new BlockUIContainer(headerInfoText));
            headerRow.Cells.Add(headerInfoCell);
          }
        }

        // Add content - for each row of data, add a row
        foreach (XmlNode row in data.GetRows(null))
        {
          if (row != null)
            // Create row
            AddChildRows(rowGroup, row, width);
        }

        log.Info("PrintHandler: CreateTableWithRows: Exiting");

        return table;
    }

    /// <summary>
    /// Child rows are added before their parent's row, so a group row prints after its members.
    /// Rows that have children are drawn bold, on gray and at 12 pt.
    /// </summary>
    private void AddChildRows(TableRowGroup rowGroup, XmlNode row, double width)
    {
      foreach (XmlNode childRow in row.ChildNodes)
      {
        if (childRow != null)
          AddChildRows(rowGroup, childRow, width);
      }

      int count;
      double fontsizee = 11d;

      TableRow tableRow = new TableRow();

      rowGroup.Rows.Add(tableRow);

      if (row.HasChildNodes)
      {
        tableRow.FontWeight = FontWeights.Bold;
        tableRow.Background = Brushes.LightGray;
        fontsizee = 12d;
      }

      TableCell cell;

      // For this row, create cells and content by
      // attribute
      Thickness padding = new Thickness(0, 5, 5, 0);

      // Cells are created under the same weight filter as the header, so each row has exactly as
      // many cells as the table has columns.
      for (count = 0; count < _headerInfo.Count; count++)
      {
        if (_headerInfo[count].GetStarWeight() > 0)
        {
          TextBlock textBlock = CellEventHelper.CreateTextBlock(XmlHelper.GetAttributeValue(row, _headerInfo[count].GetBinding()), _headerInfo[count].GetAlignment(),
            fontsizee);

          textBlock.TextWrapping = TextWrapping.Wrap;

          textBlock.Padding = padding;

          cell = new TableCell(new BlockUIContainer(textBlock));


          tableRow.Cells.Add(cell);
        }
      }
    }

    /// <summary>
    /// This method packages the passed-in columns and rows together with the
    /// print format header and creates a FlowDocument with that information.
    /// </summary>
    internal FlowDocument BuildDocument(List<ReportColumn> headerInfo, ReportData data, String title, String subTitle, String category, double page_width, double page_height)
    {
        _headerInfo = headerInfo;

        
        PrintFormat printFormat = PageSettingsStore.GetPrintFormat();
        if (printFormat == null)
        { printFormat = PrintFormatFactory.CreatePrintFormat(); }

        FlowDocument doc = PrintDocumentBuilder.CreateFlowDocument(page_width, page_height);

        Grid printerGrid = PrintDocumentBuilder.CreateHeaderGrid(printFormat);

        var blockBannerContainer = new BlockUIContainer(printerGrid);
        doc.Blocks.Add(blockBannerContainer);      // adding in to document 

        Grid panel = CellEventHelper.CreateGrid(2, 0);

        Label item3 = CellEventHelper.CreateLabel(title, HorizontalAlignment.Center);
        Label item1 = CellEventHelper.CreateLabel(LocalizedStrings.GetText2130853634() + "  " + subTitle, HorizontalAlignment.Right);
        Label item2 = CellEventHelper.CreateLabel(LocalizedStrings.Text2130853219 + category, HorizontalAlignment.Left);

        panel.Children.Add(item3);
        panel.Children.Add(item1);
        panel.Children.Add(item2);

        // Set the proper row attribute
        Grid.SetRow(item3, 0);
        Grid.SetRow(item2, 1);
        Grid.SetRow(item1, 1);

        #region Header
        var blockContainer = new BlockUIContainer(panel);
        doc.Blocks.Add(blockContainer);
        #endregion
        // All settings are setup, now we can actually begin to create the
        // main table that will contain the content.
        doc.Blocks.Add(this.CreateTableWithRows(data, doc.ColumnWidth));

        return doc;
    }
}
