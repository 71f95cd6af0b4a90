using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
namespace App {
    /// <summary>
    /// Base of the dialog windows. Their XAML attaches these handlers to the title box (which
    /// drags the window), to the close dot (which closes it) and to text boxes whose whole text
    /// is selected on the first click.
    /// </summary>
    public class DialogWindowBase : Window {
        internal void TitleTextBox_PreviewMouseDown(object sender, MouseButtonEventArgs e) {
            // DragMove works only while the left button is down.
            if (e.ChangedButton == MouseButton.Left) {
                this.DragMove();
            }
        }
        internal void CloseOnMouseUp(object sender, MouseButtonEventArgs e) {
            this.Close();
        }
        internal void TextBox_SelectAll(object sender, MouseButtonEventArgs e) {
            TextBox box = (TextBox)sender;
            // Only the click that gives the box focus selects; later clicks place the caret.
            if (!box.IsKeyboardFocusWithin) {
                box.Focus();
                box.SelectAll();
                e.Handled = true;
            }
        }
        internal void TextBox_PreviewMouseDown(object sender, MouseButtonEventArgs e) { this.TitleTextBox_PreviewMouseDown(sender, e); }
        internal void Header_PreviewMouseDown(object sender, MouseButtonEventArgs e) { this.TitleTextBox_PreviewMouseDown(sender, e); }
        internal void HintBox_PreviewMouseDown(object sender, MouseButtonEventArgs e) { this.TitleTextBox_PreviewMouseDown(sender, e); }
        internal void SelectAllOnMouseDown(object sender, MouseButtonEventArgs e) { this.TextBox_SelectAll(sender, e); }
    }
}
