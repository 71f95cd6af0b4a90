using System;

/// <summary>
/// The dates a change touched, raised by the service wrappers after a save so the caches reload
/// what lies in their range. An appointment gives its new start and end and its previous ones; a
/// task or transaction, which has one date, gives its new due date as start and its previous one
/// as end. Any date may be null.
/// </summary>
public sealed class DateRangeEventArgs : EventArgs
{
    private readonly Nullable<DateTime> _startDate;
    private readonly Nullable<DateTime> _endDate;
    private readonly Nullable<DateTime> _previousStartDate;
    private readonly Nullable<DateTime> _previousEndDate;

    public DateRangeEventArgs(Nullable<DateTime> startDate, Nullable<DateTime> endDate, Nullable<DateTime> previousStartDate, Nullable<DateTime> previousEndDate)
    {
        _startDate = startDate;
        _endDate = endDate;
        _previousStartDate = previousStartDate;
        _previousEndDate = previousEndDate;
    }

    public Nullable<DateTime> GetStartDate()
    {
        return _startDate;
    }

    public Nullable<DateTime> GetEndDate()
    {
        return _endDate;
    }

    public Nullable<DateTime> GetPreviousStartDate()
    {
        return _previousStartDate;
    }

    public Nullable<DateTime> GetPreviousEndDate()
    {
        return _previousEndDate;
    }
}
