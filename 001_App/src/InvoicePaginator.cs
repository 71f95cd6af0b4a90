/*
 * Wraps the FlowDocument's own paginator and forwards the page count, page size, source and count
 * computation to it. Only GetPage differs: when a footer is set, it layers the footer over each
 * page.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

/// <summary>
/// Pages a FlowDocument for printing and writes the footer text, when there is one, at the
/// bottom of every page, in the bottom margin.
/// </summary>
internal sealed class InvoicePaginator : DocumentPaginator
{
    private readonly DocumentPaginator _paginator;
    private readonly string _footer;

    internal InvoicePaginator(FlowDocument document, string footer)
    {
        // The cast exposes the document's built-in paginator. Setting PageSize through this
        // wrapper reaches it, which changes how the document flows into pages.
        _paginator = ((IDocumentPaginatorSource)document).DocumentPaginator;
        _footer = footer;
    }

    public override DocumentPage GetPage(int pageNumber)
    {
        DocumentPage page = _paginator.GetPage(pageNumber);
        // A null or empty footer returns the page unchanged.
        if (string.IsNullOrEmpty(_footer))
        {
            return page;
        }
        ContainerVisual visual = new ContainerVisual();
        // The page's visual is added first and the footer after it, so the footer is drawn above
        // the page content.
        visual.Children.Add(page.Visual);
        DrawingVisual footer = new DrawingVisual();
        using (DrawingContext context = footer.RenderOpen())
        {
            FormattedText text = new FormattedText(_footer, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Arial"), 10, Brushes.Black);
            // Limiting the width to the content box makes a long footer wrap within the page's
            // text column, centred in it.
            text.MaxTextWidth = page.ContentBox.Width;
            text.TextAlignment = TextAlignment.Center;
            // The origin is the bottom-left corner of the content box, so the footer's first line
            // starts where the content ends and extends down into the margin.
            context.DrawText(text, new Point(page.ContentBox.Left, page.ContentBox.Bottom));
        }
        visual.Children.Add(footer);
        // The new page keeps the original size, bleed box and content box, so printing lays it out
        // as before.
        return new DocumentPage(visual, page.Size, page.BleedBox, page.ContentBox);
    }

    public override bool IsPageCountValid
    {
        get { return _paginator.IsPageCountValid; }
    }

    public override int PageCount
    {
        get { return _paginator.PageCount; }
    }

    public override Size PageSize
    {
        get { return _paginator.PageSize; }
        set { _paginator.PageSize = value; }
    }

    public override IDocumentPaginatorSource Source
    {
        get { return _paginator.Source; }
    }

    public override void ComputePageCount()
    {
        _paginator.ComputePageCount();
    }
}
