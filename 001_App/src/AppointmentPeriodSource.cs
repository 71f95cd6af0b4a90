using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using BusinessCalendarApp.UIControls;
using CalendarService.DTO;

/// <summary>
/// The view of the timeline ListView: it holds the periods (one column each) and decides which
/// items fall in a period, by the start and finish dates set on each item container.
/// </summary>
public sealed class AppointmentPeriodSource : ViewBase
{
    public static readonly DependencyProperty StartDateProperty = DependencyProperty.RegisterAttached("StartDate", typeof(DateTime), typeof(AppointmentPeriodSource));

    public static readonly DependencyProperty FinishDateProperty = DependencyProperty.RegisterAttached("FinishDate", typeof(DateTime?), typeof(AppointmentPeriodSource));

    private readonly List<AppointmentViewPeriod> periods = new List<AppointmentViewPeriod>();

    public static void SetStartDate(DependencyObject element, DateTime value)
    {
        element.SetValue(StartDateProperty, value);
    }

    public static void SetFinishDate(DependencyObject element, DateTime? value)
    {
        element.SetValue(FinishDateProperty, value);
    }

    public IList<AppointmentViewPeriod> GetPeriods()
    {
        return periods;
    }

    public void ClearPeriods()
    {
        periods.Clear();
    }

    public void AddPeriod(AppointmentViewPeriod period)
    {
        periods.Add(period);
    }

    /// <summary>
    /// True when the item belongs to the period's user and overlaps its time; an item without a
    /// finish date is taken as 15 minutes long, as tasks are drawn.
    /// </summary>
    public bool CoversPeriod(ListViewItem item, AppointmentViewPeriod period)
    {
        DayViewElementDTO element = item.Content as DayViewElementDTO;
        DateTime start = (DateTime)item.GetValue(StartDateProperty);
        DateTime finish = ((DateTime?)item.GetValue(FinishDateProperty)) ?? start.AddMinutes(15);
        return (element == null || element.UserId == period.UserId) && start < period.End && finish > period.Begin;
    }
}
