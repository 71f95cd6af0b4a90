/// <summary>
/// Holds a color's display name and its hex value as plain strings, with no validation of either.
/// </summary>
public sealed class ColorSwatch
{
    #region Public Properties

    private string colorName;

    public string Name
    {
        get { return colorName; }
        set { colorName = value; }
    }

    private string hexNumber;

    public string HexNumber
    {
        get { return hexNumber; }
        set { hexNumber = value; }
    }

    #endregion
}
