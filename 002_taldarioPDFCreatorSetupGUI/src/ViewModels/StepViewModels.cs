using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using ProjectConstants;
using taldario.Obsidian;
using taldario.Obsidian.Trigger;
using taldario.PDFCreator.Setup.GUI.Banners;
using taldario.PDFCreator.Setup.GUI.Commands;
using taldario.PDFCreator.Setup.GUI.Helper;
using taldario.PDFCreator.Setup.GUI.Installer;
using taldario.PDFCreator.Setup.GUI.Interactions;
using taldario.PDFCreator.Setup.GUI.Translations;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.Shared.Helper;
using taldario.PDFCreator.Setup.Shared.Interfaces;
using taldario.PDFCreator.Setup.Shared.Translations;
using Optional;
using taldario.LicenseValidator.Interface;
using taldario.LicenseValidator.Interface.Data;
using taldario.LicenseValidator.Interface.Tools;

namespace taldario.PDFCreator.Setup.GUI.ViewModels
{
    /// <summary>Install folder, components and desktop shortcut; for licensed editions the license key.</summary>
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
        /// As UserInputHelper.ApplyRestrictions: offered by the edition and not installed in its latest version.
        /// </summary>
        public bool OfferPdfArchitect
            => EditionProperties.OfferPdfArchitect != PdfArchitectOfferOptions.None && !_pdfArchitectHelper.IsLatestVersionIsInstalled();
        public ExclusiveAsyncCommand InstallCommand { get; }
        public UserInput Input => UserInput;

        /// <summary>The user input arrives with the step; the view shows it once loaded.</summary>
        public Task StartView_OnLoaded()
        {
            RaisePropertyChanged(nameof(Input));
            return Task.CompletedTask;
        }

        private async Task Install(object obj)
        {
            var directory = _installDirectoryHelper.EnsurePDFCreatorFolder(UserInput.InstallDirectory);
            if (!_installDirectoryHelper.CheckAccess(directory))
            {
                await _interactionRequest.RaiseAsync(new MessageInteraction(new StartViewTranslation().CannotWriteTo(directory), MessageOptions.OK, MessageIcon.Error));
                return;
            }

            UserInput.InstallDirectory = directory;
            if (IsLicensed && !string.IsNullOrWhiteSpace(UserInput.LicenseKey) && !await _licenseCheck.Check(UserInput))
            {
                var offline = await _interactionRequest.RaiseAsync(new MessageInteraction(
                    new StartViewTranslation().ActivateOffline, MessageOptions.YesNo, MessageIcon.Question));
                if (offline.Response != MessageResponse.Yes)
                    return;
                UserInput.UsesOfflineActivation = true;
            }

            CompleteStep();
        }
    }

    /// <summary>Checks a license key as the unattended install does and shows why it failed.</summary>
    public class InteractiveLicenseCheck
    {
        private readonly ILicenseCheckerBuilder _licenseCheckerBuilder;
        private readonly ILicenseStatusHelper _licenseStatusHelper;
        private readonly ILicenseKeySyntaxChecker _syntaxChecker;
        private readonly IInteractionRequest _interactionRequest;
        private readonly IPDFCreatorRegistryHelper _registryHelper;

        public InteractiveLicenseCheck(ILicenseCheckerBuilder licenseCheckerBuilder, ILicenseStatusHelper licenseStatusHelper,
            ILicenseKeySyntaxChecker syntaxChecker, IInteractionRequest interactionRequest,
            IPDFCreatorRegistryHelper registryHelper)
        {
            _licenseCheckerBuilder = licenseCheckerBuilder;
            _licenseStatusHelper = licenseStatusHelper;
            _syntaxChecker = syntaxChecker;
            _interactionRequest = interactionRequest;
            _registryHelper = registryHelper;
        }

        public bool IsLicensed => _licenseCheckerBuilder is not EmptyLicenseCheckerBuilder;

        public async Task<bool> Check(UserInput userInput)
        {
            if (_syntaxChecker.ValidateLicenseKey(userInput.LicenseKey) != ValidationResult.Ok)
                return await Refuse(new ActivationTranslation().InvalidKey);

            return await Activate(userInput, checker => checker.ActivateWithoutSaving(userInput.LicenseKey));
        }

        /// <summary>Checks the activation text that the license server issued for the key elsewhere.</summary>
        public Task<bool> CheckOffline(UserInput userInput, string activationText)
            => Activate(userInput, checker => checker.ActivateOfflineWithoutSaving(userInput.LicenseKey, activationText));

        /// <summary>Saves the activation only where its status is valid; otherwise shows why.</summary>
        private async Task<bool> Activate(UserInput userInput,
            Func<ILicenseChecker, Option<Activation, LicenseError>> activate)
        {
            var checker = _licenseCheckerBuilder.GetLicenseChecker(userInput.ProxySettings, userInput.InternalLicenseServerUrl);
            var result = activate(checker);
            var status = _licenseStatusHelper.DetermineLicenseStatus(result, new ActivationTranslation());
            if (!status.LicenseIsValid)
                return await Refuse(status.StatusString);

            _registryHelper.WriteCampaignIfNotEmpty(status.Campaign);
            result.MatchSome(checker.SaveActivation);
            return true;
        }

        private async Task<bool> Refuse(string message)
        {
            await _interactionRequest.RaiseAsync(new MessageInteraction(message, MessageOptions.OK, MessageIcon.Error));
            return false;
        }
    }

    /// <summary>Required while a program of the product runs; asks to close it.</summary>
    public class CheckForRunningAppsViewModel : WorkflowViewModelBase
    {
        private readonly IInteractionRequest _interactionRequest;
        private readonly ISetupStatusProvider _setupStatusProvider;

        public CheckForRunningAppsViewModel(IInteractionRequest interactionRequest, ISetupStatusProvider setupStatusProvider)
        {
            _interactionRequest = interactionRequest;
            _setupStatusProvider = setupStatusProvider;
        }

        public static List<string> RunningPrograms()
        {
            return MutexNames.KnownProgramMutex.Where(name => name.IsHeld()).Select(name => name.DisplayName).ToList();
        }

        public override bool IsStepRequired(UserInput userInput) => RunningPrograms().Any();

        protected override async Task OnStepStarted()
        {
            List<string> running;
            while ((running = RunningPrograms()).Any())
            {
                var interaction = await _interactionRequest.RaiseAsync(new MessageInteraction(
                    new CheckForRunningAppsTranslation().PleaseClosePrograms(running), MessageOptions.RetryCancel, MessageIcon.Warning));
                if (interaction.Response != MessageResponse.Retry)
                {
                    _setupStatusProvider.Status.ExitStatus = ExitStatus.Cancelled;
                    RequestClosing();
                    return;
                }
            }

            CompleteStep();
        }
    }

    /// <summary>Offers PDF Architect where the edition and the installed version allow it.</summary>
    public abstract class PdfArchitectOfferViewModelBase : WorkflowViewModelBase
    {
        private readonly IEditionProperties _editionProperties;
        private readonly IPdfArchitectHelper _pdfArchitectHelper;

        protected PdfArchitectOfferViewModelBase(IEditionProperties editionProperties, IPdfArchitectHelper pdfArchitectHelper)
        {
            _editionProperties = editionProperties;
            _pdfArchitectHelper = pdfArchitectHelper;
            InstallCommand = new DelegateCommand(_ => Answer(true));
            SkipCommand = new DelegateCommand(_ => Answer(false));
        }

        public ICommand InstallCommand { get; }
        public ICommand SkipCommand { get; }

        public override bool IsStepRequired(UserInput userInput)
            => _editionProperties.OfferPdfArchitect != PdfArchitectOfferOptions.None && !_pdfArchitectHelper.IsLatestVersionIsInstalled();

        protected virtual void Answer(bool install)
        {
            UserInput.PdfArchitectIsSelected = install;
            CompleteStep();
        }
    }

    public class ArchitectBusinessViewModel : PdfArchitectOfferViewModelBase
    {
        public ArchitectBusinessViewModel(IEditionProperties editionProperties, IPdfArchitectHelper pdfArchitectHelper)
            : base(editionProperties, pdfArchitectHelper)
        {
        }
    }

    /// <summary>Offered once more where the user did not select PDF Architect.</summary>
    public class ArchitectSecondChanceViewModel : PdfArchitectOfferViewModelBase
    {
        public ArchitectSecondChanceViewModel(IEditionProperties editionProperties, IPdfArchitectHelper pdfArchitectHelper)
            : base(editionProperties, pdfArchitectHelper)
        {
        }

        public override bool IsStepRequired(UserInput userInput) => !userInput.PdfArchitectIsSelected && base.IsStepRequired(userInput);

        protected override void Answer(bool install)
        {
            UserInput.PdfArchitectSecondChanceSelection = install ? PdfArchitectSecondChance.Accepted : PdfArchitectSecondChance.Declined;
            base.Answer(install);
        }
    }

    /// <summary>The activation text for the license key is checked by the license checker, which must accept it.</summary>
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
            RaisePropertyChanged(nameof(LicenseKey));
            return Task.CompletedTask;
        }

        private async Task Activate(object obj)
        {
            if (await _licenseCheck.CheckOffline(UserInput, ActivationText))
                CompleteStep();
        }
    }

    /// <summary>A licensed edition without a license key: the trial has ended and a key must be entered.</summary>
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
            UserInput.LicenseKey = LicenseKey;
            if (await _licenseCheck.Check(UserInput))
                CompleteStep();
        }
    }

    /// <summary>The progress step that shows the ad panel for at least the minimum display time.</summary>
    public class ProgressAdOfferViewModel : ProgressViewModel
    {
        private Task _minimumDisplayTimeTask = Task.CompletedTask;

        public ProgressAdOfferViewModel(ITranslationUpdater translationUpdater, ISetupRunner setupRunner,
            ISetupStatusProvider setupStatusProvider) : base(translationUpdater, setupRunner, setupStatusProvider)
        {
        }

        public TimeSpan MinimumDisplayTime { get; set; } = TimeSpan.FromSeconds(8);
        public override bool ShowAdPanel => true;
        public override Task MinimumDisplayTimeTask => _minimumDisplayTimeTask;

        public override Task ExecuteWorkflowStep(UserInput userInput)
        {
            _minimumDisplayTimeTask = Task.Delay(MinimumDisplayTime);
            return base.ExecuteWorkflowStep(userInput);
        }
    }

    /// <summary>Links to help and support, and the start of the installed program; closing ends the setup.</summary>
    public class FinalViewModel : WorkflowViewModelBase
    {
        private readonly ISetupStatusProvider _setupStatusProvider;

        public FinalViewModel(IUrlOpenCommand urlOpenCommand, ISetupStatusProvider setupStatusProvider)
        {
            _setupStatusProvider = setupStatusProvider;
            UserGuideCommand = OpenUrl(urlOpenCommand, "https://go.vendor-site.example/pdfcreator/setup/user-guide");
            KnowledgeBaseCommand = OpenUrl(urlOpenCommand, "https://go.vendor-site.example/pdfcreator/setup/knowledge-base");
            CommunitySupportCommand = OpenUrl(urlOpenCommand, "https://go.vendor-site.example/pdfcreator/setup/community-support");
            PrioritySupportCommand = OpenUrl(urlOpenCommand, "https://go.vendor-site.example/pdfcreator/setup/priority-support");
            StartCommand = new DelegateCommand(_ => StartProgram(), _ => _setupStatusProvider.Status.InstalledSuccessfully());
        }

        public ICommand UserGuideCommand { get; }
        public ICommand KnowledgeBaseCommand { get; }
        public ICommand CommunitySupportCommand { get; }
        public ICommand PrioritySupportCommand { get; }
        public DelegateCommand StartCommand { get; }
        public virtual bool ShowPrioritySupport => true;

        /// <summary>
        /// The view reads the start button's state when it binds; the install's outcome is known only now.
        /// </summary>
        protected override Task OnStepStarted()
        {
            StartCommand.RaiseCanExecuteChanged();
            return Task.CompletedTask;
        }

        private static ICommand OpenUrl(ICommand urlOpenCommand, string url) => new DelegateCommand(_ => urlOpenCommand.Execute(url));

        private void StartProgram()
        {
            UrlOpenCommand.Open(Path.Combine(UserInput.InstallDirectory, "PDFCreator.exe"));
            CompleteStep();
            RequestClosing();
        }

        public override CloseButtonAction CloseButton() => CloseButtonAction.Close;
    }

    /// <summary>The free edition has no priority support.</summary>
    public class FreeFinalViewModel : FinalViewModel
    {
        public FreeFinalViewModel(IUrlOpenCommand urlOpenCommand, ISetupStatusProvider setupStatusProvider)
            : base(urlOpenCommand, setupStatusProvider)
        {
        }

        public override bool ShowPrioritySupport => false;
    }

    public class ErrorViewModel : WorkflowViewModelBase
    {
        private readonly ISetupStatusProvider _setupStatusProvider;

        public ErrorViewModel(ISetupStatusProvider setupStatusProvider, ILoggingHelper loggingHelper)
        {
            _setupStatusProvider = setupStatusProvider;
            LogCommand = new DelegateCommand(_ => UrlOpenCommand.Open(loggingHelper.LogFilename));
        }

        public string ErrorMessage { get; private set; } = "";
        public ICommand LogCommand { get; }

        public override bool IsStepRequired(UserInput userInput) => false;

        /// <summary>Marks the setup as failed; a run that had no failure reason yet ends with CriticalError.</summary>
        public Task ShowError(Exception exception)
        {
            ErrorMessage = exception.Message;
            RaisePropertyChanged(nameof(ErrorMessage));
            _setupStatusProvider.Status.ExitStatus = ExitStatus.ExitWithError;
            if (_setupStatusProvider.Status.ExitReason.IsSuccess())
                _setupStatusProvider.Status.ExitReason = ExitReason.CriticalError;
            return Task.CompletedTask;
        }

        public override CloseButtonAction CloseButton() => CloseButtonAction.Close;
    }
}
