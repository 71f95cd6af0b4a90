using System.Globalization;

/// <summary>
/// Stand-in for the client's hidden-string table. The code reads its hidden texts (resource
/// names, log lines, addresses, keys) through these members by number, but the table is not
/// part of the repository. This stand-in decodes nothing and holds no text in their place: each
/// member returns the key it was given, as a string.
/// </summary>
internal static class ResourceStrings
{
    internal static string rd(int key)
    {
        return key.ToString(CultureInfo.InvariantCulture);
    }

    internal static string GetString(int key)
    {
        return key.ToString(CultureInfo.InvariantCulture);
    }

    internal static string Get(int key)
    {
        return key.ToString(CultureInfo.InvariantCulture);
    }

    internal static string Reference(int key)
    {
        return key.ToString(CultureInfo.InvariantCulture);
    }

    internal static string Resources(string key)
    {
        return key;
    }
}
