using System;
using System.Windows;
using System.Windows.Controls;

/// <summary>
/// Places each child by its Begin and End (in ticks) as a band down the full width, with the
/// 24 hours of a day mapped onto the canvas height, as the timeline's hour lines are.
/// </summary>
public sealed class AppointmentCanvas : Canvas
{
    public static readonly DependencyProperty ViewWidthProperty = DependencyProperty.Register("ViewWidth", typeof(double), typeof(AppointmentCanvas), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsMeasure));

    public static readonly DependencyProperty ViewHeightProperty = DependencyProperty.Register("ViewHeight", typeof(double), typeof(AppointmentCanvas), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsMeasure));

    public static readonly DependencyProperty BeginProperty = DependencyProperty.RegisterAttached("Begin", typeof(double), typeof(AppointmentCanvas), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsParentArrange));

    public static readonly DependencyProperty EndProperty = DependencyProperty.RegisterAttached("End", typeof(double), typeof(AppointmentCanvas), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsParentArrange));

    protected override Size MeasureOverride(Size constraint)
    {
        base.MeasureOverride(constraint);
        return new Size((double)GetValue(ViewWidthProperty), (double)GetValue(ViewHeightProperty));
    }

    protected override Size ArrangeOverride(Size arrangeSize)
    {
        double day = TimeSpan.TicksPerDay;
        foreach (UIElement child in InternalChildren)
        {
            double begin = (double)child.GetValue(BeginProperty);
            double end = (double)child.GetValue(EndProperty);
            child.Arrange(new Rect(0, begin % day / day * arrangeSize.Height, arrangeSize.Width, Math.Max(0, end - begin) / day * arrangeSize.Height));
        }
        return arrangeSize;
    }
}
