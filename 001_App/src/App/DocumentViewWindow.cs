/*
 * Shows a note and a flow document in a dialog owned by the given window, putting the note in a
 * text box and the document in a scroller; the close button and the status indicator both just
 * close it.
 */
namespace App
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    public sealed partial class DocumentViewWindow : DialogWindowBase
    {
        public DocumentViewWindow(System.Windows.Window owner, string note, System.Windows.Documents.FlowDocument document)
        {
            this.Owner = owner;
            this.InitializeComponent();
            this.NoteTextBox.Text = note;
            this.ContentScroller.Content = document;
        }

        private void StatusIndicator_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.Close();
        }

        private void CloseButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
