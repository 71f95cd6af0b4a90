namespace App
{
    /// <summary>
    /// General texts. SeveritFatal is the name log4net gives its fatal level.
    /// </summary>
    internal static class GeneralResx
    {
        internal const string SeveritFatal = "FATAL";
    }
}
