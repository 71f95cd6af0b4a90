/*
 * Holds one report column's settings: the header text, the name of the row attribute that fills
 * each cell, a fixed width, a star weight and an alignment, each with a get/set pair.
 */
using System;
using System.Windows;
using System.Windows.Controls;

internal sealed class ReportColumn
{
    private string _headerName;
    private string _data;
    private Double _widthRatio;
    private Double _normalWidth;
    private  HorizontalAlignment _alignment;

    public ReportColumn()
    {

    }

    internal string GetHeader()
    {
        return _headerName;
    }

    internal void SetHeader(string headerName)
    {
        _headerName = headerName;
    }

    internal string GetBinding()
    {
        return _data;
    }

    internal void SetBinding(string data)
    {
        _data = data;
    }

    internal double GetFixedWidth()
    {
        return _normalWidth;
    }

    internal void SetFixedWidth(double normalWidth)
    {
        _normalWidth = normalWidth;
    }

    /// <summary>
    /// ReportPrinter lays out only the columns whose weight is above zero and uses it as their star
    /// width; CsvExporter writes every column.
    /// </summary>
    internal double GetStarWeight()
    {
        return _widthRatio;
    }

    internal void SetStarWeight(double widthRatio)
    {
        _widthRatio = widthRatio;
    }

    internal HorizontalAlignment GetAlignment()
    {
        return _alignment;
    }

    internal void SetAlignment(HorizontalAlignment alignment)
    {
        _alignment = alignment;
    }
}
