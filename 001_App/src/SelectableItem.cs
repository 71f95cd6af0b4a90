/// <summary>
/// Holds any object together with a selected flag, as two plain read/write properties that raise no
/// change notifications.
/// </summary>
public sealed class SelectableItem
{
    bool isSelected;
    object data;
    public SelectableItem()
    {
    }
    public bool IsSelected
    {
        get { return isSelected; }
        set { isSelected = value; }
    }
    public object Data
    {
        get { return data; }
        set { data = value; }
    }
}
