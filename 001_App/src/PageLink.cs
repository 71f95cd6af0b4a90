using System;

/// <summary>
/// A titled link to a page of the program.
/// </summary>
internal sealed class PageLink
{
    internal PageLink(string title, Uri address)
    {
        Title = title;
        Address = address;
    }

    public string Title { get; private set; }

    public Uri Address { get; private set; }
}
