/*
 * Activates the license key with a separately obtained activation text. The step is required only
 * after the user chose offline activation. The key is read from the user input. The step completes
 * only when InteractiveLicenseCheck accepts the text, and otherwise stays open for another try.
 */
using System.Threading.Tasks;
using taldario.Obsidian;
using taldario.PDFCreator.Setup.GUI.Workflow;

namespace taldario.PDFCreator.Setup.GUI.ViewModels
{
    /// <summary>
    /// The activation text for the license key is checked by the license checker, which must accept
    /// it.
    /// </summary>
    public class OfflineActivationViewModel : WorkflowViewModelBase
    {
        private readonly InteractiveLicenseCheck _licenseCheck;

        public OfflineActivationViewModel(InteractiveLicenseCheck licenseCheck)
        {
            _licenseCheck = licenseCheck;
            ActivateCommand = new AsyncCommand(Activate).ToExclusive(new Lock());
        }

        public string LicenseKey => UserInput.LicenseKey;
        public string ActivationText { get; set; } = "";
        public ExclusiveAsyncCommand ActivateCommand { get; }

        public override bool IsStepRequired(UserInput userInput) => userInput.UsesOfflineActivation;

        protected override Task OnStepStarted()
        {
            // LicenseKey reads from UserInput, which is replaced when the step starts, so the view
            // is told to read it again.
            RaisePropertyChanged(nameof(LicenseKey));
            return Task.CompletedTask;
        }

        private async Task Activate(object obj)
        {
            if (await _licenseCheck.CheckOffline(UserInput, ActivationText))
                CompleteStep();
        }
    }
}
