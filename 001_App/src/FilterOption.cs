using System;
using CalendarService;
using CalendarService.DTO;

/// <summary>
/// What a filter option narrows a list by.
/// </summary>
internal enum FilterKind
{
    All,
    ContactType,
    Contact,
    TaskStatus,
    DateRange
}

/// <summary>
/// One entry of a filter combo box: its kind, an id, the label shown (ToString) and what it
/// filters by. The service wrappers read it when a list view picks it.
/// </summary>
public sealed class FilterOption
{
    private readonly FilterKind _kind;
    private readonly string _label;
    private readonly ContactType _contactType;
    private readonly TaskStatus _status;

    internal FilterOption(FilterKind kind, int id, string label)
    {
        _kind = kind;
        Id = id;
        _label = label;
    }

    internal FilterOption(int id, ContactType contactType)
        : this(FilterKind.ContactType, id, contactType.TypeName)
    {
        _contactType = contactType;
    }

    internal FilterOption(ContactRefDTO contact)
        : this(FilterKind.Contact, -1, contact.FullName)
    {
        Contact = contact;
    }

    internal FilterOption(TaskStatus status)
        : this(FilterKind.TaskStatus, (int)status.StatusId, status.StatusName)
    {
        _status = status;
    }

    /// <summary>
    /// A date range option; null ends leave that side open.
    /// </summary>
    internal FilterOption(int id, string label, Nullable<DateTime> from, Nullable<DateTime> to)
        : this(FilterKind.DateRange, id, label)
    {
        From = from;
        To = to;
    }

    public long Id { get; private set; }

    public ContactRefDTO Contact { get; private set; }

    internal Nullable<DateTime> From { get; private set; }

    internal Nullable<DateTime> To { get; private set; }

    internal FilterKind GetKind()
    {
        return _kind;
    }

    internal ContactType GetContactType()
    {
        return _contactType;
    }

    internal TaskStatus GetStatus()
    {
        return _status;
    }

    public override string ToString()
    {
        return _label;
    }
}
