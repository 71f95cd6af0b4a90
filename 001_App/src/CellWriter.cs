using System.Windows.Controls;

/// <summary>
/// Writes a value into a DataGrid cell's content, whether the cell shows it (TextBlock) or is
/// being edited (TextBox), so a computed column follows without rebinding.
/// </summary>
internal static class CellWriter
{
    internal static void WriteValue(object cellContent, object value)
    {
        string text = value == null ? string.Empty : value.ToString();
        TextBlock block = cellContent as TextBlock;
        if (block != null)
        {
            block.Text = text;
        }
        TextBox box = cellContent as TextBox;
        if (box != null)
        {
            box.Text = text;
        }
    }
}
