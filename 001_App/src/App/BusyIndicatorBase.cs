using System.Windows.Controls;
using System.Windows.Input;
namespace App {
    /// <summary>
    /// Base of the busy indicator: passes its key presses and size changes to the overridable
    /// handlers.
    /// </summary>
    public class BusyIndicatorBase : UserControl {
        public BusyIndicatorBase() {
            this.PreviewKeyDown += (sender, e) => this.OnPreviewKeyDown(sender, e);
            this.SizeChanged += (sender, e) => this.OnSizeChanged(e.NewSize.Width, e.NewSize.Height);
        }
        public virtual void OnPreviewKeyDown(object sender, KeyEventArgs e) {
        }
        public virtual void OnSizeChanged(double width, double height) {
        }
    }
}
