/*
 * The first step: the user sets the install folder and, for licensed editions, may enter a key.
 * The install command passes the folder through the install directory helper and checks write
 * access to the folder it returns. On failure it shows a message and stays on the step. A
 * non-empty key is checked. If the check fails, the user is asked about offline activation: Yes
 * completes the step with UsesOfflineActivation set, and No stays on this step.
 */
using System.Threading.Tasks;
using taldario.Obsidian;
using taldario.Obsidian.Trigger;
using taldario.PDFCreator.Setup.GUI.Helper;
using taldario.PDFCreator.Setup.GUI.Interactions;
using taldario.PDFCreator.Setup.GUI.Translations;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.Shared.Interfaces;

namespace taldario.PDFCreator.Setup.GUI.ViewModels
{
    /// <summary>
    /// Install folder, components and desktop shortcut; for licensed editions the license key.
    /// </summary>
    public class StartViewModel : WorkflowViewModelBase, IStartViewModel
    {
        private readonly IInstallDirectoryHelper _installDirectoryHelper;
        private readonly IInteractionRequest _interactionRequest;
        private readonly InteractiveLicenseCheck _licenseCheck;
        private readonly IPdfArchitectHelper _pdfArchitectHelper;

        public StartViewModel(IEditionProperties editionProperties, IInstallDirectoryHelper installDirectoryHelper,
            IInteractionRequest interactionRequest, InteractiveLicenseCheck licenseCheck, IPdfArchitectHelper pdfArchitectHelper)
        {
            EditionProperties = editionProperties;
            _pdfArchitectHelper = pdfArchitectHelper;
            _installDirectoryHelper = installDirectoryHelper;
            _interactionRequest = interactionRequest;
            _licenseCheck = licenseCheck;
            InstallCommand = new AsyncCommand(Install).ToExclusive(new Lock());
        }

        public IEditionProperties EditionProperties { get; }
        public bool IsLicensed => _licenseCheck.IsLicensed;
        /// <summary>
        /// Uses the same rule as the offer steps, so the view shows the choice exactly when an
        /// offer step would be required.
        /// </summary>
        public bool OfferPdfArchitect => PdfArchitectOfferViewModelBase.IsOffered(EditionProperties, _pdfArchitectHelper);
        public ExclusiveAsyncCommand InstallCommand { get; }
        /// <summary>
        /// Exposes the protected UserInput so the view can bind to it.
        /// </summary>
        public UserInput Input => UserInput;

        /// <summary>
        /// The user input arrives with the step; the view shows it once loaded.
        /// </summary>
        public Task StartView_OnLoaded()
        {
            RaisePropertyChanged(nameof(Input));
            return Task.CompletedTask;
        }

        private async Task Install(object obj)
        {
            // The returned folder may differ from the one entered. It is both checked and stored,
            // so the user input holds the path that passed the access check.
            var directory = _installDirectoryHelper.EnsurePDFCreatorFolder(UserInput.InstallDirectory);
            if (!_installDirectoryHelper.CheckAccess(directory))
            {
                await _interactionRequest.RaiseAsync(new MessageInteraction(new StartViewTranslation().CannotWriteTo(directory), MessageOptions.OK, MessageIcon.Error));
                return;
            }

            UserInput.InstallDirectory = directory;
            // A blank key skips the check here. TrialExpiredViewModel then asks for a key in a
            // licensed edition, unless offline activation was chosen.
            if (IsLicensed && !string.IsNullOrWhiteSpace(UserInput.LicenseKey) && !await _licenseCheck.Check(UserInput))
            {
                var offline = await _interactionRequest.RaiseAsync(new MessageInteraction(
                    new StartViewTranslation().ActivateOffline, MessageOptions.YesNo, MessageIcon.Question));
                if (offline.Response != MessageResponse.Yes)
                    return;
                // The key is still unverified. OfflineActivationViewModel completes only once an
                // activation text for it is accepted.
                UserInput.UsesOfflineActivation = true;
            }

            CompleteStep();
        }
    }
}
