/*
 * Carries the object behind a change, with its optional start and end dates, to value-changed
 * handlers.
 */
using System;

public sealed class EntityEventArgs : EventArgs
{
    #region Constructor
    /// <summary>
    /// Values go through the public setters, so a handler can change them. Later handlers in the
    /// same invocation see that change, because one instance is shared by all of them.
    /// </summary>
    public EntityEventArgs(object from, Nullable<DateTime> minDate, Nullable<DateTime> maxDate)
    {
        SetSource(from);
        SetStartDate(minDate);
        SetEndDate(maxDate);
    }

    #endregion Constructor

    #region Public Methods

    private object _From;

    public object GetSource()
    {
        return _From;
    }

    public void SetSource(object value)
    {
        _From = value;
    }

    private Nullable<DateTime> _MinSelectedDate;

    public Nullable<DateTime> GetStartDate()
    {
        return _MinSelectedDate;
    }

    public void SetStartDate(Nullable<DateTime> value)
    {
        _MinSelectedDate = value;
    }

    private Nullable<DateTime> _MaxSelectedDate;

    public Nullable<DateTime> GetEndDate()
    {
        return _MaxSelectedDate;
    }

    public void SetEndDate(Nullable<DateTime> value)
    {
        _MaxSelectedDate = value;
    }

    #endregion Public Methods
}
