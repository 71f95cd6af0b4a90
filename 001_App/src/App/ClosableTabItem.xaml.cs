/*
 * A tab header that raises a bubbling CloseTab routed event when the close button inside its
 * template is clicked, so any ancestor such as the tab control can handle closing. The
 * DefaultStyleKey override makes WPF look for a style keyed by this type, and that style's
 * template must contain a Button under the looked-up name. If there is no such button, nothing is
 * wired and the event is never raised.
 */
using System.Windows;
using System.Windows.Controls;
namespace App {
	internal sealed class ClosableTabItem : TabItem {
		internal static readonly RoutedEvent CloseTabEvent;
		static ClosableTabItem() {
			ClosableTabItem.CloseTabEvent = EventManager.RegisterRoutedEvent(ResourceStrings.Reference(2130901634), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ClosableTabItem));
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ClosableTabItem), new FrameworkPropertyMetadata(typeof(ClosableTabItem)));
		}
		internal event RoutedEventHandler CloseTab {
			add {
				base.AddHandler(ClosableTabItem.CloseTabEvent, value);
			}
			remove {
				base.RemoveHandler(ClosableTabItem.CloseTabEvent, value);
			}
		}
		public override void OnApplyTemplate() {
			base.OnApplyTemplate();
			Button closeButton = base.GetTemplateChild(ResourceStrings.Reference(2130901649)) as Button;
			if (!(closeButton is null)) {
				closeButton.Click += new RoutedEventHandler(this.btnCloseTab_Click);
			}
		}
		private void btnCloseTab_Click(object sender, RoutedEventArgs e) {
			// The tab itself is the event source, so a handler higher up can tell which tab asked
			// to close.
			base.RaiseEvent(new RoutedEventArgs(ClosableTabItem.CloseTabEvent, this));
		}
	}
}
