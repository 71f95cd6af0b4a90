/// <summary>
/// Mutable holder pairing a display name and a long id with a selected flag; the constructor sets
/// all three through the public properties.
/// </summary>
public sealed class SelectableItem2
{
    private bool _selected;
    private string _name;
    private long _id;

    public SelectableItem2(bool selected, string name, long id)
    {
        IsSelected = selected;
        DisplayName = name;
        Id = id;
    }

    public bool IsSelected
    {
        get { return _selected; }
        set { _selected = value; }
    }

    public string DisplayName
    {
        get { return _name; }
        set { _name = value; }
    }

    public long Id
    {
        get { return _id; }
        set { _id = value; }
    }
}
