/*
 * Builds a printable WPF FlowDocument for one transaction and prints it. PrintTransaction lets the
 * user pick a printer, sizes the page to the printable area, loads transaction settings and calls
 * BuildDocument. That method stacks blocks top to bottom: title, optional header, receipt and date
 * grid, contact, notes, the item table copied from a DataGrid, a per-tax breakdown, converted
 * amount, totals, amount in words and, for invoices, signatory and terms. Each private builder
 * returns one grid or text block styled from the same PrintFormat fonts and decimal digits. A
 * paginator carrying the page footer then prints the document.
 */
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Controls;
using log4net;
using CalendarService;
using CalendarService.DTO;
using System.Printing;
using App;

/// <summary>
/// All working members are static; an instance created through the constructor carries no state.
/// </summary>
internal sealed class InvoicePrinter {
    public InvoicePrinter() { }
    /// <summary>
    /// Logger used by the footer builders and PrintTransaction for entry and exit traces.
    /// </summary>
    private static readonly ILog log = LogManager.GetLogger("TransactionView");
    /// <summary>
    /// Adds blocks in display order, so moving an Add call moves that block on the page. Page width
    /// picks the layout: the item table and contact grid switch forms around 600 device-independent
    /// units. A positive convertedAmount both adds a converted-amount line and changes the column
    /// widths. settings supplies header text, home currency, signatory and terms.
    /// </summary>
    internal static FlowDocument BuildDocument(TransactionDetailDTO transaction, DataGrid dataGrid, double convertedAmount, double pageWidth, double pageHeight, TransactionSettings settings) {
        // A saved print format is used when one exists; otherwise a default is built, because
        // every later step reads fonts, header option and decimal digits from it and a null would
        // fail.
        PrintFormat printFormat = PageSettingsStore.GetPrintFormat();
        if (printFormat == null) { printFormat = PrintFormatFactory.CreatePrintFormat(); }
        FlowDocument document = PrintDocumentBuilder.CreateFlowDocument(pageWidth, pageHeight);
        TextBlock amountInWordsBlock;
        string amountInWords;
        string contactLabel = string.Empty; bool isInvoice;
        // Case-insensitive, so "Invoice" and "INVOICE" both match; the result picks the contact
        // heading and, at the end, whether the signatory line and terms are appended.
        if (string.Compare(transaction.TransactionType.TypeName, "INVOICE", true) == 0) {
            contactLabel = LocalizedStrings.Text2130893990;
            isInvoice = true;
        } else {
            contactLabel = LocalizedStrings.Text2130851074; isInvoice = false;
        }
        // Two-row title grid: the document header from settings on row 0 and the transaction
        // category name on row 1, both centred.
        Grid titleGrid = CellEventHelper.CreateGrid(2, 0);
        Label documentHeaderLabel = CellEventHelper.CreateLabel(settings.DocumentHeader, HorizontalAlignment.Center);
        Label categoryLabel = CellEventHelper.CreateLabel(GetCategoryName(transaction.TransactionCategory), HorizontalAlignment.Center);
        titleGrid.Children.Add(documentHeaderLabel);
        titleGrid.Children.Add(categoryLabel);
        Grid.SetRow(documentHeaderLabel, 0); Grid.SetRow(categoryLabel, 1);
        BlockUIContainer titleBlock = new BlockUIContainer(titleGrid);
        document.Blocks.Add(titleBlock);
        Grid headerGrid;
        BlockUIContainer headerBlock;
        // A HeaderPrintOption of -1 leaves the header block out; any other value adds the grid
        // built from the print format.
        if (printFormat.HeaderPrintOption != -1) {
            headerGrid = PrintDocumentBuilder.CreateHeaderGrid(printFormat);
            headerBlock = new BlockUIContainer(headerGrid);
            document.Blocks.Add(headerBlock);
        }
        // The receipt number, date and title grid sits here, under the title and header and above
        // the contact block.
        BlockUIContainer referenceBlock = new BlockUIContainer(GenerateFooterContent(transaction, printFormat));
        document.Blocks.Add(referenceBlock);
        ContactRefDTO contact = transaction.Contact;
        // The contact block appears only when the transaction has a contact; its full details are
        // fetched by id through a service call each time the document is built.
        if (contact != null) {
            ContactDetailDTO contactDetail = ContactService2.GetContactDetail(contact.Id);
            // The wide flag is true only above 600, so a page of exactly 600 gets the narrow
            // contact layout while the item table below still takes the wide widths.
            BlockUIContainer contactBlock = new BlockUIContainer(PrintDocumentBuilder.CreateContactGrid(contactDetail, (document.PageWidth > 600d), contactLabel, printFormat));
            document.Blocks.Add(contactBlock);
        }
        // Notes become a plain paragraph in the default font and are skipped when null, empty or
        // whitespace.
        if (!string.IsNullOrWhiteSpace(transaction.Notes)) {
            Run notesRun = new Run(transaction.Notes);
            CellEventHelper.ApplyFontToRun(printFormat.DefaultFont, notesRun, false);
            Paragraph notesParagraph = new Paragraph(notesRun);
            document.Blocks.Add(notesParagraph);
        }
        bool showAllColumns = true;
        double[] columnWidths = null;
        // Each array holds nine fractions of the column width, one per position, summing to 1.0.
        // Narrow: 0.35 + 0.15 + 0.2 + 0.3 over positions 0, 2, 4 and 7. Wide with a converted
        // amount: 0.25, then 0.1 for each of positions 2 to 6, then 0.25. Wide without: position 5
        // drops to 0.0 and positions 4 and 6 rise to 0.15 each, keeping the sum at 1.0.
        if (document.PageWidth < 600d) {
            columnWidths = new double[] { 0.35d, 0.0d, 0.15d, 0.0d, 0.2d, 0.0d, 0.0d, 0.3d, 0.0d };
            // Only the narrow layout passes false for showing all columns.
            showAllColumns = false;
        } else if (convertedAmount > 0d) {
            columnWidths = new double[] { 0.25d, 0.0d, 0.1d, 0.1d, 0.1d, 0.1d, 0.1d, 0.25d, 0.0d };
        } else {
            columnWidths = new double[] { 0.25d, 0.0d, 0.1d, 0.1d, 0.15d, 0.0d, 0.15d, 0.25d, 0.0d };
        }
        Table itemsTable = PrintDocumentBuilder.CreateDataGridTable(dataGrid, document.ColumnWidth, columnWidths, printFormat, showAllColumns);
        document.Blocks.Add(itemsTable);
        // Null when no line item or additional tax produced an entry, and then no breakdown block
        // is added.
        Grid taxGrid = CreateTaxBreakdownGrid(transaction, printFormat);
        BlockUIContainer taxBlock;
        if (taxGrid != null) {
            taxBlock = new BlockUIContainer(taxGrid);
            document.Blocks.Add(taxBlock);
        }
        // Null when convertedAmount is zero or negative; settings.HomeCurrency must still be
        // non-null here, since its name is read before the call.
        TextBlock convertedAmountBlock = CreateConvertedAmountText(convertedAmount, settings.HomeCurrency.CurrencyName, printFormat);
        BlockUIContainer convertedAmountContainer;
        if (convertedAmountBlock != null) {
            CellEventHelper.ApplyFontToTextBlock(printFormat.DefaultFont, convertedAmountBlock, false);
            // A 10-unit top margin separates this line from the block above it.
            convertedAmountBlock.Margin = new Thickness(0d, 10d, 0d, 0d);
            convertedAmountContainer = new BlockUIContainer(convertedAmountBlock);
            document.Blocks.Add(convertedAmountContainer);
        }
        // The totals grid is always added, even when every optional amount is zero, because its
        // subtotal and grand total rows are unconditional.
        BlockUIContainer amountsBlock = new BlockUIContainer(GenerateFooterAmounts(transaction, settings.HomeCurrency.CurrencyName, printFormat));
        document.Blocks.Add(amountsBlock);
        // The grand total is spelled out in the home currency; a blank result leaves the line out,
        // otherwise a localized prefix is prepended.
        amountInWords = CurrencyFormatter.ToWords(transaction.GrandTotal, settings.HomeCurrency);
        if (!string.IsNullOrWhiteSpace(amountInWords)) {
            amountInWords = LocalizedStrings.GetText2130848748() + amountInWords;
            amountInWordsBlock = CellEventHelper.CreateTextBlock(amountInWords, HorizontalAlignment.Left, 11d);
            amountInWordsBlock.Margin = new Thickness(0d, 10d, 0d, 0d);
            CellEventHelper.ApplyFontToTextBlock(printFormat.DefaultFont, amountInWordsBlock, false);
            BlockUIContainer amountInWordsContainer = new BlockUIContainer(amountInWordsBlock);
            document.Blocks.Add(amountInWordsContainer);
        }
        // Invoices only: the signatory label is always added, right-aligned 25 units below the
        // previous block, and the terms paragraph follows only when its text is non-blank, in the
        // separate terms font.
        if (isInvoice) {
            TextBlock signatoryBlock = CellEventHelper.CreateTextBlock(settings.SignatoryLabel, HorizontalAlignment.Right, 11d);
            signatoryBlock.Margin = new Thickness(0d, 25d, 0d, 0d);
            CellEventHelper.ApplyFontToTextBlock(printFormat.DefaultFont, signatoryBlock, false);
            BlockUIContainer signatoryContainer = new BlockUIContainer(signatoryBlock);
            document.Blocks.Add(signatoryContainer);
            if (!string.IsNullOrWhiteSpace(settings.TermsandconditionsLabel)) {
                Run termsRun = new Run(settings.TermsandconditionsLabel);
                CellEventHelper.ApplyFontToRun(printFormat.TermsAndConditionsFont, termsRun, false);
                Paragraph termsParagraph = new Paragraph(termsRun);
                termsParagraph.Margin = new Thickness(0d, 15d, 0d, 0d);
                document.Blocks.Add(termsParagraph);
            }
        }
        return document;
    }
    /// <summary>
    /// Does nothing when the dialog is cancelled; on confirm it builds the document against the
    /// printer's printable area and prints it under a job description.
    /// </summary>
    internal static void PrintTransaction(TransactionDetailDTO transaction, DataGrid dataGrid, double convertedAmount) {
        PrintDialog printDialog = new PrintDialog();
        if (printDialog.ShowDialog().Value) {
            double printableWidth = printDialog.PrintableAreaWidth;
            double printableHeight = printDialog.PrintableAreaHeight;
            // The page media is set to the same printable width and height passed to
            // BuildDocument, so the layout thresholds and the printed page use one set of
            // dimensions.
            printDialog.PrintTicket.PageMediaSize = new PageMediaSize(printableWidth, printableHeight);
            TransactionSettings settings = DataService.GetTransactionSettings(false);
            FlowDocument document = BuildDocument(transaction, dataGrid, convertedAmount, printableWidth, printableHeight, settings);
            // The paginator gets the page footer text from the same settings; its page count is
            // computed before the job is submitted.
            InvoicePaginator docPaginator = new InvoicePaginator(document, settings.PageFooter);
            docPaginator.ComputePageCount();
            StringBuilder description = new StringBuilder();
            // The job description fills the localized format string with category name, receipt
            // number and transaction date, in that argument order.
            description.AppendFormat(LocalizedStrings.GetText2130847570(), transaction.TransactionCategory.CategoryName, transaction.ReceiptNo,
                transaction.TransactionDate);
            printDialog.PrintDocument(docPaginator, description.ToString());
            log.Info("print exiting");
        }
    }
    /// <summary>
    /// Two rows, all labels right-aligned except the title. Row 0 holds the receipt number and,
    /// when a title is set, the left-aligned title in the same cell, so both sit on one line at
    /// opposite ends; row 1 holds the date.
    /// </summary>
    private static Grid GenerateFooterContent(TransactionDetailDTO transaction, PrintFormat printFormat) {
        log.Info("Enter GenerateFooterContent");
        Grid grid = CellEventHelper.CreateGrid(2, 0);
        Label receiptLabel = CellEventHelper.CreateLabel(LocalizedStrings.GetText2130846593() + transaction.ReceiptNo, HorizontalAlignment.Right);
        CellEventHelper.ApplyFontToLabel(printFormat.DefaultFont, receiptLabel, false);
        grid.Children.Add(receiptLabel);
        Grid.SetRow(receiptLabel, 0);
        // The date shows a two-digit day, abbreviated month name and four-digit year; in a custom
        // format "/" stands for the culture's date separator, and the month name also follows the
        // current culture.
        Label dateLabel = CellEventHelper.CreateLabel(LocalizedStrings.GetText2130848185() + transaction.TransactionDate.ToString("dd/MMM/yyyy"),
            HorizontalAlignment.Right);
        grid.Children.Add(dateLabel);
        CellEventHelper.ApplyFontToLabel(printFormat.DefaultFont, dateLabel, false);
        Grid.SetRow(dateLabel, 1);
        if (!string.IsNullOrWhiteSpace(transaction.Title)) {
            Label titleLabel = CellEventHelper.CreateLabel(transaction.Title, HorizontalAlignment.Left);
            CellEventHelper.ApplyFontToLabel(printFormat.DefaultFont, titleLabel, false);
            grid.Children.Add(titleLabel);
            Grid.SetRow(titleLabel, 0);
        }
        log.Info("Exit GenerateFooterContent");
        return grid;
    }
    /// <summary>
    /// Two-column grid of label and amount rows in fixed order: subtotal, additional tax, charge 1,
    /// charge 2, round-off, grand total. row advances only for rows that are present, so with no
    /// optional amounts the grand total lands on row 1, and with all present it lands on row 5, the
    /// last of the six rows created.
    /// </summary>
    private static Grid GenerateFooterAmounts(TransactionDetailDTO transaction, string currencyName, PrintFormat printFormat) {
        log.Info("Enter GenerateFooterAmounts");
        int row = 0;
        Grid amountsGrid = CellEventHelper.CreateGrid(6, 2);
        Thickness margin = new Thickness(0, 5, 0, 0);
        Label totalLabel = CellEventHelper.CreateLabel(LocalizedStrings.Text2130839527, HorizontalAlignment.Left);
        totalLabel.Margin = margin;
        CellEventHelper.ApplyFontToLabel(printFormat.DefaultFont, totalLabel, false);
        // Amounts use "N" plus the configured digits; with 2 digits, 1234.5 prints as 1,234.50
        // under a culture that groups with commas.
        Label totalValue = CellEventHelper.CreateLabel(transaction.SubTotal.ToString("N" + printFormat.DecimalDigits), HorizontalAlignment.Right);
        CellEventHelper.ApplyFontToLabel(printFormat.DefaultFont, totalValue, false);
        totalValue.Margin = margin;
        amountsGrid.Children.Add(totalLabel);
        amountsGrid.Children.Add(totalValue);
        Grid.SetRow(totalLabel, row);
        Grid.SetColumn(totalLabel, 0);
        Grid.SetRow(totalValue, row);
        Grid.SetColumn(totalValue, 1);
        // Shown for any nonzero amount, negatives included; the label adds the tax code name when
        // both the code and its name are set.
        if (transaction.AdditionalTaxes != 0) {
            string additionalTaxText = LocalizedStrings.Text2130837889;
            if (transaction.AdditionalTaxCode != null && !string.IsNullOrWhiteSpace(transaction.AdditionalTaxCode.CodeName)) {
                additionalTaxText = additionalTaxText + " (" + transaction.AdditionalTaxCode.CodeName + "@";
            } else {
                additionalTaxText += " (@";
            }
            ++row;
            Label additionalTaxLabel = CellEventHelper.CreateLabel(additionalTaxText, HorizontalAlignment.Left);
            additionalTaxLabel.Margin = margin;
            CellEventHelper.ApplyFontToLabel(printFormat.DefaultFont, additionalTaxLabel, false);
            Label additionalTaxValue = CellEventHelper.CreateLabel(
                transaction.AdditionalTaxes.ToString("N" + printFormat.DecimalDigits), HorizontalAlignment.Right);
            additionalTaxValue.Margin = margin;
            CellEventHelper.ApplyFontToLabel(printFormat.DefaultFont, additionalTaxValue, false);
            amountsGrid.Children.Add(additionalTaxLabel);
            amountsGrid.Children.Add(additionalTaxValue);
            Grid.SetRow(additionalTaxLabel, row);
            Grid.SetColumn(additionalTaxLabel, 0);
            Grid.SetRow(additionalTaxValue, row);
            Grid.SetColumn(additionalTaxValue, 1);
        }
        // Needs both a label object and a nonzero amount; the English display name is used
        // whatever the current culture.
        if (transaction.AdditionalChargesLabel1 != null && transaction.AdditionalCharges1 != 0d) {
            string charges1Text = transaction.AdditionalChargesLabel1.DisplayName_EN;
            Label charges1Label = CellEventHelper.CreateLabel(charges1Text, HorizontalAlignment.Left);
            charges1Label.Margin = margin;
            CellEventHelper.ApplyFontToLabel(printFormat.DefaultFont, charges1Label, false);
            Label charges1Value = CellEventHelper.CreateLabel(
                transaction.AdditionalCharges1.ToString("N" + printFormat.DecimalDigits), HorizontalAlignment.Right);
            charges1Value.Margin = margin;
            CellEventHelper.ApplyFontToLabel(printFormat.DefaultFont, charges1Value, false);
            amountsGrid.Children.Add(charges1Label);
            amountsGrid.Children.Add(charges1Value);
            ++row;
            Grid.SetRow(charges1Label, row);
            Grid.SetColumn(charges1Label, 0);
            Grid.SetRow(charges1Value, row);
            Grid.SetColumn(charges1Value, 1);
        }
        // Same rule as the first charge, placed one row further down when both are present.
        if (transaction.AdditionalChargesLabel2 != null && transaction.AdditionalCharges2 != 0d) {
            string charges2Text = transaction.AdditionalChargesLabel2.DisplayName_EN;
            Label charges2Label = CellEventHelper.CreateLabel(charges2Text, HorizontalAlignment.Left);
            charges2Label.Margin = margin;
            CellEventHelper.ApplyFontToLabel(printFormat.DefaultFont, charges2Label, false);
            Label charges2Value = CellEventHelper.CreateLabel(
                transaction.AdditionalCharges2.ToString("N" + printFormat.DecimalDigits), HorizontalAlignment.Right);
            charges2Value.Margin = margin;
            CellEventHelper.ApplyFontToLabel(printFormat.DefaultFont, charges2Value, false);
            amountsGrid.Children.Add(charges2Label);
            amountsGrid.Children.Add(charges2Value);
            ++row;
            Grid.SetRow(charges2Label, row);
            Grid.SetColumn(charges2Label, 0);
            Grid.SetRow(charges2Value, row);
            Grid.SetColumn(charges2Value, 1);
        }
        // Round-off appears only when nonzero; a negative adjustment prints with the culture's
        // minus sign.
        if (transaction.RoundOff != 0d) {
            Label roundOffLabel = CellEventHelper.CreateLabel(LocalizedStrings.Text2130893488, HorizontalAlignment.Left);
            roundOffLabel.Margin = margin;
            CellEventHelper.ApplyFontToLabel(printFormat.DefaultFont, roundOffLabel, false);
            Label roundOffValue = CellEventHelper.CreateLabel(transaction.RoundOff.ToString("N" + printFormat.DecimalDigits),
                HorizontalAlignment.Right);
            roundOffValue.Margin = margin;
            CellEventHelper.ApplyFontToLabel(printFormat.DefaultFont, roundOffValue, false);
            amountsGrid.Children.Add(roundOffLabel);
            amountsGrid.Children.Add(roundOffValue);
            ++row;
            Grid.SetRow(roundOffLabel, row);
            Grid.SetColumn(roundOffLabel, 0);
            Grid.SetRow(roundOffValue, row);
            Grid.SetColumn(roundOffValue, 1);
        }
        string grandTotalText = LocalizedStrings.GrandTotal;
        // The currency name is appended in parentheses only when it is non-empty.
        if (!string.IsNullOrEmpty(currencyName)) {
            grandTotalText = LocalizedStrings.GrandTotal + " (" + currencyName + ")";
        }
        // Grand total label and value are size-11 text blocks whose FontWeight is set after the
        // default font is applied, so bold is their final weight whatever ApplyFontToTextBlock
        // sets.
        TextBlock grandTotalLabel = CellEventHelper.CreateTextBlock(grandTotalText,
            HorizontalAlignment.Left, 11);
        grandTotalLabel.Margin = margin;
        CellEventHelper.ApplyFontToTextBlock(printFormat.DefaultFont, grandTotalLabel, false);
        grandTotalLabel.FontWeight = FontWeights.Bold;
        TextBlock grandTotalValue = CellEventHelper.CreateTextBlock(transaction.GrandTotal.ToString("N" + printFormat.DecimalDigits),
            HorizontalAlignment.Right, 11);
        grandTotalValue.Margin = margin;
        CellEventHelper.ApplyFontToTextBlock(printFormat.DefaultFont, grandTotalValue, false);
        grandTotalValue.FontWeight = FontWeights.Bold;
        amountsGrid.Children.Add(grandTotalLabel);
        amountsGrid.Children.Add(grandTotalValue);
        ++row;
        Grid.SetRow(grandTotalLabel, row);
        Grid.SetColumn(grandTotalLabel, 0);
        Grid.SetRow(grandTotalValue, row);
        Grid.SetColumn(grandTotalValue, 1);
        // Right alignment pushes the totals column to the right edge of its block.
        amountsGrid.HorizontalAlignment = HorizontalAlignment.Right;
        log.Info("Exit GenerateFooterAmounts");
        return amountsGrid;
    }
    /// <summary>
    /// Sums amounts under one display name, so lines sharing a code and rate collapse into one row:
    /// two "VAT (5%)" lines taxed 10 and 15 give one entry of 25.
    /// </summary>
    private static void AddTaxAmount(string taxName, double amount, System.Collections.Generic.Dictionary<string, double> taxTotals) {
        if (taxTotals.ContainsKey(taxName)) {
            taxTotals[taxName] = taxTotals[taxName] + amount;
        } else { taxTotals[taxName] = amount; }
    }
    /// <summary>
    /// Groups tax by display name, written as code name and rate, e.g. "GST (18%)". A line with
    /// sub-rates splits its Tax across them in proportion to its total rate; otherwise the whole
    /// Tax goes under the line's own code. Additional tax is added afterwards, split over group
    /// members when the code is a group.
    /// </summary>
    private static Grid CreateTaxBreakdownGrid(TransactionDetailDTO transaction, PrintFormat printFormat) {
        System.Collections.Generic.Dictionary<string, double> taxTotals = new System.Collections.Generic.Dictionary<string, double>();
        StringBuilder taxName;
        taxName = new StringBuilder();
        foreach (LineItemDTO lineItem in transaction.LineItems) {
            if (lineItem.TaxRate != 0) {
                // Each share is Tax * subRate / TaxRate: a line with Tax 18, TaxRate 18 and
                // sub-rates 9 and 9 adds 9 to each sub-tax name. The continue stops the same line
                // from also counting under its combined code below.
                if (lineItem.SubTaxRate1 != 0 || lineItem.SubTaxRate2 != 0 || lineItem.SubTaxRate3 != 0) {
                    if (lineItem.SubTaxRate1 != 0) {
                        taxName.AppendFormat("{0} ({1}%)", lineItem.SubTaxCodeName1, lineItem.SubTaxRate1);
                        AddTaxAmount(taxName.ToString(), lineItem.Tax * lineItem.SubTaxRate1 / lineItem.TaxRate, taxTotals);
                        // The builder is reused for every name, so it is cleared after each use;
                        // otherwise the next name would be appended to this one.
                        taxName.Clear();
                    }
                    if (lineItem.SubTaxRate2 != 0) {
                        taxName.AppendFormat("{0} ({1}%)", lineItem.SubTaxCodeName2, lineItem.SubTaxRate2);
                        AddTaxAmount(taxName.ToString(), lineItem.Tax * lineItem.SubTaxRate2 / lineItem.TaxRate, taxTotals);
                        taxName.Clear();
                    }
                    if (lineItem.SubTaxRate3 != 0) {
                        taxName.AppendFormat("{0} ({1}%)", lineItem.SubTaxCodeName3, lineItem.SubTaxRate3);
                        AddTaxAmount(taxName.ToString(), lineItem.Tax * lineItem.SubTaxRate3 / lineItem.TaxRate, taxTotals);
                        taxName.Clear();
                    }
                    continue;
                }
            }
            // Reached by lines without sub-rates; a line whose TaxRate is 0 contributes nothing.
            if (lineItem.TaxRate != 0) {
                taxName.AppendFormat("{0} ({1}%)", lineItem.TaxCodeName, lineItem.TaxRate);
                AddTaxAmount(taxName.ToString(), lineItem.Tax, taxTotals);
                taxName.Clear();
            }
        }
        // Only a positive additional tax with a code is broken down here, whereas the totals grid
        // also shows negative amounts.
        if (transaction.AdditionalTaxes > 0 && transaction.AdditionalTaxCode != null) {
            // Group members share the amount by their rate over the group's summed rate: 30 with
            // members at 10% and 5% gives 20 and 10.
            if (transaction.AdditionalTaxCode.GroupTax != null) {
                double groupRateTotal = 0d;
                foreach (TaxCode taxCode in transaction.AdditionalTaxCode.GroupTax) { groupRateTotal += taxCode.TaxRate; }
                foreach (TaxCode taxCode in transaction.AdditionalTaxCode.GroupTax) {
                    taxName.AppendFormat("{0} ({1}%)", taxCode.CodeName, taxCode.TaxRate);
                    AddTaxAmount(taxName.ToString(), transaction.AdditionalTaxes * taxCode.TaxRate / groupRateTotal, taxTotals);
                    taxName.Clear();
                }
            } else {
                taxName.AppendFormat("{0} ({1}%)", transaction.AdditionalTaxCode.CodeName, transaction.AdditionalTaxCode.TaxRate);
                AddTaxAmount(taxName.ToString(), transaction.AdditionalTaxes, taxTotals);
                taxName.Clear();
            }
        }
        Grid taxGrid = null;
        if (taxTotals.Count > 0) {
            // One row per distinct name, name and amount both right-aligned at size 10, with a
            // 10-unit gap before the amount.
            taxGrid = CellEventHelper.CreateGrid(taxTotals.Count, 2);
            for (int i = 0; i < taxTotals.Count; i++) {
                System.Collections.Generic.KeyValuePair<string, double> entry = taxTotals.ElementAt(i);
                TextBlock nameBlock = CellEventHelper.CreateTextBlock(entry.Key, HorizontalAlignment.Right, 10);
                CellEventHelper.ApplyFontToTextBlock(printFormat.DefaultFont, nameBlock, false);
                TextBlock valueBlock = CellEventHelper.CreateTextBlock(entry.Value.ToString("N" + printFormat.DecimalDigits),
                    HorizontalAlignment.Right, 10);
                CellEventHelper.ApplyFontToTextBlock(printFormat.DefaultFont, valueBlock, false);
                valueBlock.Margin = new Thickness(10, 0, 0, 0);
                taxGrid.Children.Add(nameBlock);
                taxGrid.Children.Add(valueBlock);
                Grid.SetRow(nameBlock, i);
                Grid.SetRow(valueBlock, i);
                Grid.SetColumn(nameBlock, 0);
                Grid.SetColumn(valueBlock, 1);
            }
        }
        // Null when nothing was collected; BuildDocument then adds no block.
        return taxGrid;
    }
    /// <summary>
    /// Returns null for zero or negative amounts; otherwise one line reading the localized label,
    /// the currency in parentheses, a dash and the formatted amount.
    /// </summary>
    private static TextBlock CreateConvertedAmountText(double amount, string currencyName, PrintFormat printFormat) {
        TextBlock amountBlock = null;
        if (amount > 0) {
            StringBuilder text = new StringBuilder();
            text.AppendFormat("{0} ({1}) - {2}", LocalizedStrings.GetText2130894168(),
                currencyName, amount.ToString("N" + printFormat.DecimalDigits));
            amountBlock = CellEventHelper.CreateTextBlock(text.ToString(), HorizontalAlignment.Left, 11);
            CellEventHelper.ApplyFontToTextBlock(printFormat.DefaultFont, amountBlock, false);
        }
        return amountBlock;
    }
    /// <summary>
    /// The category must be non-null; its name fills the second title row.
    /// </summary>
    private static string GetCategoryName(TransactionCategory category) {
        return category.CategoryName;
    }
}
