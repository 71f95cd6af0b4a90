/*
 * Builds WPF elements for a printed layout: a company header grid, a contact block, a FlowDocument
 * sized to the page and a Table copied from a DataGrid's cells. CreateHeaderGrid takes company
 * details from EmailSettingsService.GetCompanyInfo, formats them with BuildCompanyAddress and
 * places them with the logo from CreateLogoImage according to HeaderPrintOption. Fonts come from
 * the PrintFormat through CellEventHelper, and the public static margins are read by every
 * FlowDocument created afterwards.
 */
using System;
using App;
using System.Text;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows;
using System.IO.Packaging;
using System.Printing;
using CalendarService;
using log4net;

 internal sealed class PrintDocumentBuilder
    {
        private static readonly ILog _log = LogManager.GetLogger(ResourceStrings.rd(2130898595));
        /// <summary>
        /// These values are in device-independent units. CreateFlowDocument subtracts TopMargin and
        /// BottomMargin from the page height and uses all four as page padding, so changing any of
        /// them affects every later document.
        /// </summary>
        public static double TopMargin = 40;
        public static double BottomMargin = 30;
        public static double LeftMargin = 20;
        public static double RightMargin = 20;
        /// <summary>
        /// Returns null when LogoFile is blank or not on disk, so callers test for null. Otherwise
        /// the image takes the configured size, and an unknown alignment text falls back to Center.
        /// </summary>
        internal static Image CreateLogoImage(CalendarService.PrintFormat printFormat)
        {
            Image _Logo = null;
            if (!string.IsNullOrWhiteSpace(printFormat.LogoFile) && System.IO.File.Exists(printFormat.LogoFile))
            {
                _Logo = new Image();
                _Logo.Height = printFormat.LogoHeight;
                _Logo.Width = printFormat.LogoWidth;
                _Logo.HorizontalAlignment = PrintFormatFactory.ParseHorizontalAlignment(printFormat.LogoAlignment);
                _Logo.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                CellEventHelper.LoadImage(_Logo, printFormat.LogoFile);
            }
            return _Logo;
        }
        /// <summary>
        /// Returns an empty grid when no company info exists. HeaderPrintOption 0 gives the name
        /// and address, 1 the logo, name and address, and 2 the logo and address. Any other value
        /// except -1 gives only the logo, and -1 leaves just the border.
        /// </summary>
        internal static System.Windows.Controls.Grid CreateHeaderGrid(PrintFormat printFormat)
        {
            _log.Info(ResourceStrings.rd(2130898613));
            Grid contentGrid = CellEventHelper.CreateGrid(4, 0);
            contentGrid.SnapsToDevicePixels = true;
            CalendarService.DTO.CompanyInfoDTO company = EmailSettingsService.GetCompanyInfo();
            if (company == null) return contentGrid;
            TextBox _CompanyBox = new TextBox();
            _CompanyBox.Text = company.Name;
            _CompanyBox.HorizontalAlignment = HorizontalAlignment.Center;
            _CompanyBox.Background = Brushes.Transparent;
            _CompanyBox.BorderBrush = Brushes.Black;
            _CompanyBox.BorderThickness = new Thickness(0, 0, 0, 1);
            _CompanyBox.Margin = new Thickness(0, 0, 0, 5);
            CellEventHelper.ApplyFontToTextBox(printFormat.CompanyHeaderFont, _CompanyBox, true);
            StringBuilder builder = BuildCompanyAddress(company);
            TextBox _CompanyAddrBox = new TextBox();
            _CompanyAddrBox.TextWrapping = TextWrapping.Wrap;
            _CompanyAddrBox.AcceptsReturn = true;
            _CompanyAddrBox.Text = builder.ToString();
            _CompanyAddrBox.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
            _CompanyAddrBox.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            _CompanyAddrBox.BorderBrush = Brushes.Transparent;
            _CompanyAddrBox.BorderThickness = new Thickness(0);
            _CompanyAddrBox.SnapsToDevicePixels = true;
            _CompanyAddrBox.Background = Brushes.Transparent;
            CellEventHelper.ApplyFontToTextBox(printFormat.AddressFont, _CompanyAddrBox, true);

            Border HeaderBorder = new Border();
            HeaderBorder.BorderThickness = new Thickness(1);
            HeaderBorder.BorderBrush = Brushes.Black;
            HeaderBorder.SnapsToDevicePixels = true;
            Image Logo = CreateLogoImage(printFormat);
            if (Logo != null && printFormat.HeaderPrintOption != -1 && printFormat.HeaderPrintOption != 0)
            {
                contentGrid.Children.Add(Logo);
                Grid.SetRow(Logo, 0);
            }
            if (printFormat.HeaderPrintOption == 0 || printFormat.HeaderPrintOption == 1)
            {
                contentGrid.Children.Add(_CompanyBox);
                contentGrid.Children.Add(_CompanyAddrBox);
            }
            else if (printFormat.HeaderPrintOption == 2)
            {
                contentGrid.Children.Add(_CompanyAddrBox);
            }
            // Rows are set even on boxes that were not added. Neither box's Visibility is changed
            // here, so the Collapsed checks below pass.
            Grid.SetRow(_CompanyBox, 0);
            Grid.SetRow(_CompanyAddrBox, 0);
            // The name moves below the logo only when the two share an alignment, and the address
            // follows the name when those two match. With a centered logo and centered boxes, the
            // rows come out as logo 0, name 1 and address 2. Logo is tested for null, not for
            // being in the grid, so option 0 with a centered logo still moves the name to row 1.
            if (_CompanyBox.Visibility != Visibility.Collapsed && Logo != null && Logo.HorizontalAlignment == _CompanyBox.HorizontalAlignment)
            {
                Grid.SetRow(_CompanyBox, 1);
            }
            if (_CompanyBox.Visibility != Visibility.Collapsed && _CompanyBox.HorizontalAlignment == _CompanyAddrBox.HorizontalAlignment)
            {
                Grid.SetRow(_CompanyAddrBox, Grid.GetRow(_CompanyBox) + 1);
            }
            else
            {
                if (_CompanyAddrBox.Visibility != Visibility.Collapsed && Logo != null && Logo.HorizontalAlignment == _CompanyAddrBox.HorizontalAlignment)
                {
                    Grid.SetRow(_CompanyAddrBox, Grid.GetRow(Logo) + 1);
                }
            }
            // The border has no child and goes in row 3, below the logo and text rows.
            contentGrid.Children.Add(HeaderBorder);
            Grid.SetRow(HeaderBorder, 3);
            _log.Info(ResourceStrings.rd(2130898793));
            return contentGrid;
        }
        /// <summary>
        /// PageHeight is maxHeight minus the top and bottom margins, so with the defaults a
        /// maxHeight of 1056 gives 986. ColumnWidth equal to the page width, with
        /// IsColumnWidthFlexible false, keeps the content in a single column.
        /// </summary>
        internal static System.Windows.Documents.FlowDocument CreateFlowDocument(double maxWidth, double maxHeight)
        {
            _log.Info(ResourceStrings.rd(2130898780));
            var doc = new FlowDocument();
            doc.PageWidth = maxWidth;
            doc.PageHeight = maxHeight - (TopMargin + BottomMargin);
            doc.ColumnWidth = maxWidth;
            doc.PagePadding = new Thickness(LeftMargin, TopMargin, RightMargin, BottomMargin);
            doc.IsOptimalParagraphEnabled = true;
            doc.IsHyphenationEnabled = true;
            doc.IsColumnWidthFlexible = false;

            _log.Info(ResourceStrings.rd(2130898706));
            return doc;
        }
        /// <summary>
        /// Writes one header row from the column headers, then one row per item. A column width of
        /// 0 or less drops that column from both the header and the rows. Positive widths are star
        /// units, so {2, 0, 1} gives two thirds of the width to the first column and one third to
        /// the third.
        /// </summary>
        internal static System.Windows.Documents.Table CreateDataGridTable(DataGrid dg, double maxWidth, double[] columnWidth, PrintFormat printFormat, bool printGrid)
        {
            _log.Info(ResourceStrings.rd(2130898887));
            EmailSettingsService.GetCompanyInfo();

            System.Windows.Documents.Table table = new Table();
            // printGrid changes only the colour; the 1-unit thickness applies either way, so the
            // table takes the same space in both cases.
            if (printGrid)
                table.BorderBrush = System.Windows.Media.Brushes.Black;
            else
                table.BorderBrush = System.Windows.Media.Brushes.Transparent;
            table.BorderThickness = new System.Windows.Thickness(1, 1, 1, 1);
            int i;

            TableRowGroup g = new System.Windows.Documents.TableRowGroup();
            table.RowGroups.Add(g);

            TableRow headerRow = new System.Windows.Documents.TableRow();

            // The brush is looked up through the main window, so that window must exist and hold
            // the key; otherwise FindResource throws.
            headerRow.Background = (System.Windows.Media.Brush)App.CurrentApp.GetMainWindow().FindResource(ResourceStrings.rd(2130902777));
            g.Rows.Add(headerRow);
            // The header loop stops at the smaller of the column count and the width array length.
            for (i = 0; i < Math.Min(dg.Columns.Count, columnWidth.Length); i++)
            {
                if (columnWidth[i] > 0)
                {
                    double colWidth = columnWidth[i];
                    System.Windows.Documents.TableColumn col = new System.Windows.Documents.TableColumn();
                    col.Width = new System.Windows.GridLength(colWidth, System.Windows.GridUnitType.Star);
                    table.Columns.Add(col);
                    System.Windows.Controls.Label colHeader = CellEventHelper.CreateLabel(dg.Columns[i].Header.ToString(), System.Windows.HorizontalAlignment.Right);
                    colHeader.Margin = new Thickness(0, 0, 1, 0);
                    CellEventHelper.ApplyFontToLabel(printFormat.DefaultFont, colHeader, false);
                    colHeader.FontWeight = System.Windows.FontWeights.SemiBold;
                    System.Windows.Documents.TableCell headerCell = new System.Windows.Documents.TableCell(new System.Windows.Documents.BlockUIContainer(colHeader));
                    headerRow.Cells.Add(headerCell);
                }
            }
            for (i = 0; i < dg.Items.Count; i++)
            {
                DataGridRow row = CellEventHelper.GetRow(dg, i);
                object dataObject = row.DataContext;
                // Line items with a negative Id, and any other item whose ToString equals a fixed
                // rd string, are left out.
                if (dataObject != null && dataObject.GetType() == typeof(CalendarService.LineItemDTO))
                {
                    if ((dataObject as CalendarService.LineItemDTO).Id < 0)
                    {
                        continue;
                    }
                }
                else if (dataObject != null)
                {
                    if (string.Compare(dataObject.ToString(), ResourceStrings.rd(2130898867)) == 0)
                    { 
                        continue; 
                    }
                }
                
                TableRow tblrow = new System.Windows.Documents.TableRow();
                g.Rows.Add(tblrow);
                // Every body cell gets 5 units of padding above and to the right, with
                // right-aligned wrapping text at size 11, before the default print font is
                // applied.
                Thickness padding = new Thickness(0, 5, 5, 0);
                for (int j = 0; j < columnWidth.Length; j++)
                {
                    if (columnWidth[j] > 0)
                    {
                        DataGridCell cell = CellEventHelper.GetCell(dg, row, j);

                        // A null cell, or one without a TextBlock, prints as empty text.
                        string cellValue = GetCellText(cell);

                        System.Windows.Controls.TextBlock ceTextBlock = CellEventHelper.CreateTextBlock(cellValue, System.Windows.HorizontalAlignment.Right, 11d);
                        ceTextBlock.TextWrapping = TextWrapping.Wrap;
                        ceTextBlock.Padding = padding;
                        CellEventHelper.ApplyFontToTextBlock(printFormat.DefaultFont, ceTextBlock, false);
                        System.Windows.Documents.TableCell ceCell = new System.Windows.Documents.TableCell(new System.Windows.Documents.BlockUIContainer(ceTextBlock));
                        tblrow.Cells.Add(ceCell);
                    }
                }
            }

            _log.Info(ResourceStrings.rd(2130898830));
            return table;
        }
        /// <summary>
        /// Returns an empty grid for a null customer. Otherwise row 0 holds the ff caption, and row
        /// 1, indented 10 units, holds the name, the address when addAddress is true, any TIN and
        /// CST lines, and a trailing blank line.
        /// </summary>
        internal static System.Windows.Controls.Grid CreateContactGrid(CalendarService.DTO.ContactDetailDTO customer, bool addAddress, string ff, PrintFormat printFormat)
        {
            _log.Info(ResourceStrings.rd(2130898041));
            Grid attnGrid = CellEventHelper.CreateGrid(2, 0);
            if (customer != null)
            {
                Label lblAttn = CellEventHelper.CreateLabel(ff, System.Windows.HorizontalAlignment.Left);
                CellEventHelper.ApplyFontToLabel(printFormat.DefaultFont, lblAttn, true);
                var details = new System.Text.StringBuilder();
                details.AppendLine(customer.FirstName + ResourceStrings.rd(2130901472) + customer.LastName);
                if (addAddress)
                {
                    if (!string.IsNullOrWhiteSpace(customer.Address.Line1)) details.AppendLine(customer.Address.Line1);
                    if (!string.IsNullOrWhiteSpace(customer.Address.Line2)) details.AppendLine(customer.Address.Line2);
                    if (!string.IsNullOrWhiteSpace(customer.Address.City)) details.AppendLine(customer.Address.City);
                    // Unlike BuildCompanyAddress, this line is added even when state and postal
                    // code are both blank. customer.Address must be non-null whenever addAddress
                    // is true.
                    details.AppendLine(customer.Address.State + ResourceStrings.rd(2130902619) + customer.Address.PostalCode);
                }
                if (!string.IsNullOrWhiteSpace(customer.TIN)) details.AppendLine(App.LocalizedStrings.Text2130893883 + customer.TIN);
                if (!string.IsNullOrWhiteSpace(customer.CST)) details.AppendLine(App.LocalizedStrings.Text2130852972 + customer.CST);
                details.AppendLine();
                Label aLabel = CellEventHelper.CreateLabel(details.ToString(), System.Windows.HorizontalAlignment.Left);
                aLabel.Margin = new Thickness(10, 0, 0, 0);
                CellEventHelper.ApplyFontToLabel(printFormat.DefaultFont, aLabel, true);
                attnGrid.Children.Add(lblAttn);
                attnGrid.Children.Add(aLabel);
                Grid.SetRow(lblAttn, 0);
                Grid.SetRow(aLabel, 1);
            }
            _log.Info(ResourceStrings.rd(2130897970));
            return attnGrid;
        }
        private static string GetCellText(DataGridCell cell)
        {
            string value = string.Empty;
            if (cell != null)
            {
                System.Windows.Controls.TextBlock textblock = CellEventHelper.FindDescendant<System.Windows.Controls.TextBlock>(cell);

                if (textblock != null)
                {
                    value = textblock.Text;
                }
            }
            return value;
        }
        /// <summary>
        /// Adds one line per non-blank field in a fixed order: Line1, Line2, City, state with
        /// postal code, phone, RegNumber, TIN. It returns the StringBuilder, so callers call
        /// ToString. company must not be null.
        /// </summary>
        internal static StringBuilder BuildCompanyAddress(CalendarService.DTO.CompanyInfoDTO company)
        {
            var details = new System.Text.StringBuilder();
            if (!string.IsNullOrWhiteSpace(company.Line1)) details.AppendLine(company.Line1);
            if (!string.IsNullOrWhiteSpace(company.Line2)) details.AppendLine(company.Line2);
            if (!string.IsNullOrWhiteSpace(company.City)) details.AppendLine(company.City);
            if (!string.IsNullOrWhiteSpace(company.State) || !string.IsNullOrWhiteSpace(company.PostalCode)) details.AppendLine(company.State + ResourceStrings.rd(2130902619) + company.PostalCode);
            // When both numbers are present they share one line under the first prefix, and a
            // mobile number alone uses its own prefix, so at most one phone line is written.
            if (!string.IsNullOrWhiteSpace(company.PhoneNumber) && !string.IsNullOrWhiteSpace(company.MobilePhone))
            {
                details.AppendLine(ResourceStrings.rd(2130898154) + company.PhoneNumber + ResourceStrings.rd(2130898164) + company.MobilePhone);
            }
            else if (!string.IsNullOrWhiteSpace(company.PhoneNumber))
            {
                details.AppendLine(ResourceStrings.rd(2130898154) + company.PhoneNumber);
            }
            else if (!string.IsNullOrWhiteSpace(company.MobilePhone))
            {
                details.AppendLine(ResourceStrings.rd(2130898118) + company.MobilePhone);
            }

            if (!string.IsNullOrWhiteSpace(company.RegNumber)) details.AppendLine(App.LocalizedStrings.Text2130852115 + company.RegNumber);
            if (!string.IsNullOrWhiteSpace(company.TIN)) details.AppendLine(App.LocalizedStrings.Text2130893883 + company.TIN);
            return details;
        }
    }
