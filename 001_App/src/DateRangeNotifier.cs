/*
 * Base for services that notify listeners, with two private events chosen by handler type.
 * AddRangeHandler and RemoveRangeHandler are overloaded: a DateRangeEventArgs handler joins the
 * range event, and an EntityEventArgs handler joins the value event.
 */
using System;

internal abstract class DateRangeNotifier
{
    private event EventHandler<DateRangeEventArgs> rangeChanged;

    private event EventHandler<EntityEventArgs> valueChanged;

    protected DateRangeNotifier()
    {
    }

    internal void AddRangeHandler(EventHandler<DateRangeEventArgs> handler)
    {
        rangeChanged += handler;
    }

    internal void RemoveRangeHandler(EventHandler<DateRangeEventArgs> handler)
    {
        rangeChanged -= handler;
    }

    internal void AddRangeHandler(EventHandler<EntityEventArgs> handler)
    {
        valueChanged += handler;
    }

    internal void RemoveRangeHandler(EventHandler<EntityEventArgs> handler)
    {
        valueChanged -= handler;
    }

    internal void RaiseRangeChanged(Nullable<DateTime> first, Nullable<DateTime> second, Nullable<DateTime> third, Nullable<DateTime> fourth)
    {
        // Copied to a local first, so a handler removed between the null check and the call cannot
        // cause a null invocation. The sender is always this notifier.
        EventHandler<DateRangeEventArgs> handler = rangeChanged;
        if (handler != null)
        {
            DateRangeEventArgs args = new DateRangeEventArgs(first, second, third, fourth);
            handler(this, args);
        }
    }

    internal void RaiseValueChanged(object source, Nullable<DateTime> startDate, Nullable<DateTime> endDate)
    {
        EventHandler<EntityEventArgs> handler = valueChanged;
        if (handler != null)
        {
            EntityEventArgs args = new EntityEventArgs(source, startDate, endDate);
            handler(this, args);
        }
    }
}
