/*
 * Control whose default style key is its own type, so a theme style for ThemedControl supplies its
 * look.
 */
namespace App
{
    using System.Windows;
    using System.Windows.Controls;

    public sealed class ThemedControl : Control
    {
        static ThemedControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ThemedControl), new FrameworkPropertyMetadata(typeof(ThemedControl)));
        }
    }
}
