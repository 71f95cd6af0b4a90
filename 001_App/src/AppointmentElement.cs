using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Data;
using App;
using BusinessCalendarApp.UIControls;
using log4net;
using IAppointmentLayout = AppointmentPeriodSource;

/// <summary>
/// A panel that displays the appointments of the source list that fall in
/// the time range this view is active for.
/// </summary>
public sealed class AppointmentElement : Panel
{
    static readonly ILog log = LogManager.GetLogger(typeof(AppointmentElement));
    /// <summary>
    /// Registers this type as its own default style key, so a theme style keyed on
    /// AppointmentElement applies.
    /// </summary>
    static AppointmentElement()
    {
      DefaultStyleKeyProperty.OverrideMetadata(typeof(AppointmentElement), new FrameworkPropertyMetadata(typeof(AppointmentElement)));
    }

    /// <summary>
    /// Makes BuildLayout run once. Later measure passes return early, so changes to the period or
    /// source list after the first measure are not shown.
    /// </summary>
    private bool _isLoaded = false;
    private UIElementCollection _children;
    private AppointmentViewPeriod _period;
    private ListView _sourceView;
    private IAppointmentLayout _manager;

    /// <summary>
    /// Gets the AppointmentViewPeriod that this control uses for its
    /// boundaries.
    /// </summary>
    public AppointmentViewPeriod GetViewPeriod()
    {
        return _period;
    }

    /// <summary>
    /// Sets the AppointmentViewPeriod that this control uses for its
    /// boundaries.
    /// </summary>
    public void SetViewPeriod(AppointmentViewPeriod period)
    {
        _period = period;
    }

    /// <summary>
    /// Gets the ListView that the control is using as its data source.
    /// </summary>
    public ListView GetAppointmentList()
    {
        return _sourceView;
    }

    /// <summary>
    /// Sets the ListView that the control is using as its data source.
    /// </summary>
    public void SetAppointmentList(ListView sourceView)
    {
        _sourceView = sourceView;
    }

    /// <summary>
    /// Gets the layout provider that decides which appointments fall in the period.
    /// </summary>
    public IAppointmentLayout GetLayoutProvider()
    {
        return _manager;
    }

    /// <summary>
    /// Sets the layout provider that decides which appointments fall in the period.
    /// </summary>
    public void SetLayoutProvider(IAppointmentLayout manager)
    {
        _manager = manager;
    }

    /// <summary>
    /// Get the parent of this panel
    /// </summary>
    /// <returns></returns>
    private TimelinePanel GetParent()
    {
        return (TimelinePanel)Parent;
    }

    /// <summary>
    /// Gets the number of visual child elements within this element.
    /// </summary>
    protected override int VisualChildrenCount
    {
        // Before the first layout has built _children, the base panel's count is used.
        get
        {
            if (_children == null) return base.VisualChildrenCount;
            return _children.Count;
        }
    }

    /// <summary>
    /// Returns the child at the specified index.
    /// </summary>
    protected override Visual GetVisualChild(int index)
    {
        if (index < 0 || index >= VisualChildrenCount)
            throw new ArgumentOutOfRangeException("index", index, "bounds");

        if (_children == null) return base.GetVisualChild(index);
        return _children[index];
    }

    protected override Size ArrangeOverride(Size finalSize)
    {
        foreach (UIElement item in _children)
            item.Arrange(new Rect(new Point(0, 0), finalSize));

        return finalSize;
    }

    protected override Size MeasureOverride(Size availableSize)
    {
        BuildLayout();

        return availableSize;
    }

    /// <summary>
    /// This method creates an appointment for the time range that this
    /// control is representing, based on the items of the parent panel.
    /// </summary>
    protected void BuildLayout()
    {
      log.Info("MultiDayViewTimeLine: LoadChildren: Entered");
        if (_isLoaded) return;

        // On the first build the collection is created with no logical parent. On later builds it
        // is emptied first.
        if (_children == null)
            _children = CreateUIElementCollection(null);
        else
            _children.Clear();

        AppointmentCanvas canvas = new AppointmentCanvas();
        Binding widthBinding = new Binding("ViewWidth");
        widthBinding.Source = GetViewPeriod();
        canvas.SetBinding(AppointmentCanvas.ViewWidthProperty, widthBinding);
        Binding heightBinding = new Binding("FirstColumnHeaderHeight");
        heightBinding.Source = GetViewPeriod();
        canvas.SetBinding(AppointmentCanvas.ViewHeightProperty, heightBinding);



        // The parent must be a TimelinePanel, because the cast in GetParent throws
        // InvalidCastException otherwise.
        GetParent().GenerateContainers(true);

        // Iterate through all the child items of the parent, and
        // create UI for those that cover this period.
        foreach (ListViewItem item in GetParent().GetGeneratedContainers())
        {
            if (GetLayoutProvider().CoversPeriod(item, GetViewPeriod()))
            {
                // Add the UI for the appointment.
                item.SetValue(AppointmentCanvas.BeginProperty, Convert.ToDouble(((DateTime)item.GetValue(IAppointmentLayout.StartDateProperty)).Ticks));
                object value = item.GetValue(IAppointmentLayout.FinishDateProperty);
                if (value != null)
                    item.SetValue(AppointmentCanvas.EndProperty, (Convert.ToDouble(((DateTime)value).Ticks)));
                else
                    item.SetValue(AppointmentCanvas.EndProperty, Convert.ToDouble(((DateTime)item.GetValue(IAppointmentLayout.StartDateProperty)).AddMinutes(15).Ticks));

                canvas.Children.Add(item);
                canvas.InvalidateArrange();
            }
        }

        // Add a border that contains the canvas to our children.
        Border border = new Border();
        // FindResource throws if "WarmGrayStatic" is not reachable from this element. The 0.6
        // right border separates adjacent periods.
        border.BorderBrush = (SolidColorBrush)FindResource("WarmGrayStatic");
        border.BorderThickness = new Thickness(0, 0, .6, 0);
        border.Child = canvas;
        _children.Add(border);

        _isLoaded = true;
      log.Info("MultiDayViewTimeLine: LoadChildren: Exiting");
    }
}
