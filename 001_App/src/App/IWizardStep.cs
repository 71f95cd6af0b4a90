namespace App {
    /// <summary>
    /// A page of the setup wizard (also shown on its own as a form page). Validate checks and
    /// saves the page's input; the wizard moves on only when it returns true.
    /// </summary>
    public interface IWizardStep {
        bool Validate();
    }
}
