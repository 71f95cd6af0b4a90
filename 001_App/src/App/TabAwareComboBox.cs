/*
 * Combo box where pressing Tab while the drop-down is open selects the item holding keyboard
 * focus, closes the list and moves focus to the next element; other keys keep the default
 * handling.
 */
namespace App
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    internal sealed class TabAwareComboBox : ComboBox
    {
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Tab && IsDropDownOpen)
            {
                ComboBoxItem focusedItem = FocusManager.GetFocusedElement(Window.GetWindow(this)) as ComboBoxItem;
                if (focusedItem != null)
                {
                    this.SelectedItem = focusedItem.Content;
                }
                IsDropDownOpen = false;
                // Marking the Tab handled keeps the base class from processing it as well.
                e.Handled = true;
                TraversalRequest request = new TraversalRequest(FocusNavigationDirection.Next);
                UIElement focusedElement = Keyboard.FocusedElement as UIElement;
                if (focusedElement != null)
                {
                    focusedElement.MoveFocus(request);
                }
            }
            else
            {
                base.OnKeyDown(e);
            }
        }
    }
}
