using System.Windows;
using System.Windows.Controls;
namespace App {
    /// <summary>
    /// The wizard's opening page: it only introduces the steps, so there is nothing to save.
    /// </summary>
    public sealed class WizardStepOne : UserControl, IWizardStep {
        public WizardStepOne() {
            this.Content = new TextBlock { Text = "This wizard sets your password, the company details and the company e-mail account.", TextWrapping = TextWrapping.Wrap, Margin = new Thickness(10) };
        }
        public string GetTitle() {
            return "Welcome";
        }
        public bool Validate() {
            return true;
        }
    }
}
