using System.Windows;
using System.Windows.Controls;
namespace App {
    /// <summary>
    /// Takes the company key and the serial key and activates the licence with them; the dialog
    /// result is true only when LicenseManager accepts them.
    /// </summary>
    public sealed class LicenseWindow : DialogWindowBase {
        private readonly TextBox companyKeyBox = new TextBox();
        private readonly TextBox serialKeyBox = new TextBox();
        public LicenseWindow(Window owner) {
            // Owner is set before the window is shown so that CenterOwner can place the dialog
            // over it; without an owner, CenterOwner has no effect.
            base.Owner = owner;
            this.Title = "Licence";
            this.SizeToContent = SizeToContent.WidthAndHeight;
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            // IsDefault lets Enter in either text box start the activation.
            Button activateButton = new Button { Content = "Activate", IsDefault = true, Margin = new Thickness(0, 10, 0, 0) };
            activateButton.Click += this.OnActivateClick;
            StackPanel panel = new StackPanel { Margin = new Thickness(10), MinWidth = 300 };
            panel.Children.Add(new Label { Content = "Company key" });
            panel.Children.Add(this.companyKeyBox);
            panel.Children.Add(new Label { Content = "Serial key" });
            panel.Children.Add(this.serialKeyBox);
            panel.Children.Add(activateButton);
            this.Content = panel;
        }
        private void OnActivateClick(object sender, RoutedEventArgs e) {
            if (LicenseManager.ValidateLicense(this.companyKeyBox.Text, this.serialKeyBox.Text)) {
                // Setting DialogResult closes the dialog, which works only when it was opened with
                // ShowDialog.
                this.DialogResult = true;
            } else {
                // The window stays open so the keys can be corrected and tried again.
                MessageBox.Show(this, "The licence keys were not accepted.", this.Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }
    }
}
