/*
 * Applies to licensed editions when no key was entered and offline activation was not chosen. The
 * entered key is copied into the user input, and the step completes only when
 * InteractiveLicenseCheck accepts it.
 */
using System.Threading.Tasks;
using taldario.Obsidian;
using taldario.PDFCreator.Setup.GUI.Workflow;

namespace taldario.PDFCreator.Setup.GUI.ViewModels
{
    /// <summary>
    /// A licensed edition without a license key: the trial has ended and a key must be entered.
    /// </summary>
    public class TrialExpiredViewModel : WorkflowViewModelBase
    {
        private readonly InteractiveLicenseCheck _licenseCheck;

        public TrialExpiredViewModel(InteractiveLicenseCheck licenseCheck)
        {
            _licenseCheck = licenseCheck;
            ActivateCommand = new AsyncCommand(Activate).ToExclusive(new Lock());
        }

        public string LicenseKey { get; set; } = "";
        public ExclusiveAsyncCommand ActivateCommand { get; }

        public override bool IsStepRequired(UserInput userInput)
            => _licenseCheck.IsLicensed && string.IsNullOrWhiteSpace(userInput.LicenseKey) && !userInput.UsesOfflineActivation;

        private async Task Activate(object obj)
        {
            // The key is stored before the check, so a refused key stays in the user input until
            // the next try replaces it.
            UserInput.LicenseKey = LicenseKey;
            if (await _licenseCheck.Check(UserInput))
                CompleteStep();
        }
    }
}
