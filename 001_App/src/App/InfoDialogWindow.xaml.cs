/*
 * A modal information dialog attached to the given owner; both the close cross and the exit button
 * simply close it without setting a result.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
namespace App {
	public sealed partial class InfoDialogWindow : DialogWindowBase {
		public InfoDialogWindow(Window owner) {
			base.Owner = owner;
			this.InitializeComponent();
		}
		private void cross_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
			this.Close();
		}
		private void btnExit_Click(object sender, RoutedEventArgs e) {
			this.Close();
		}
	}
}
