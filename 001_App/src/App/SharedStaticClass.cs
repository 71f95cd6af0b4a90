namespace App
{
    /// <summary>
    /// Constants of the item window: the text shown for a zero amount, the amount format and the
    /// barcode label font (the font the barcode label window uses too).
    /// </summary>
    internal static class SharedStaticClass
    {
        internal const string DEFAULT_CURRENCY_TEXT = "0.00";
        internal const string DOUBLE_TO_STRING_FORMAT = "0.00";
        internal const string LABEL_FONT = "Tahoma";
    }
}
