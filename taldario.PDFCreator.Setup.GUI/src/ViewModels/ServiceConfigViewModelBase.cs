/*
 * Lets the user choose the account the installed service runs under, either the system account or
 * a picked user with a password, and holds the workflow step open until a choice passes the check.
 * ExecuteWorkflowStep hands back a task that ApplyCommand completes, and Username and Password
 * read and write straight through the UserInput given to that step. The two concrete classes
 * differ in translation type, and the server variant also shows the server user requirements.
 */
using NLog;
using taldario.Obsidian;
using taldario.Obsidian.Trigger;
using taldario.PDFCreator.Setup.GUI.Helper;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.GUI.Translations;
using System;
using System.Threading.Tasks;
using System.Diagnostics.CodeAnalysis;
using taldario.PDFCreator.Setup.Shared.Translations;

namespace taldario.PDFCreator.Setup.GUI.ViewModels
{
    public class ServiceConfigViewModelTerminalServer : ServiceConfigViewModelBase<ServiceConfigViewTranslationTerminalServer>
    {
        public ServiceConfigViewModelTerminalServer(ITranslationUpdater translationUpdater,
            IDirectoryObjectPicker directoryObjectPicker,
            IInteractionRequest interactionRequest,
            IServiceLogonCheckHelper serviceLogonCheckHelper, ISetupStatusProvider setupStatusProvider) : base(translationUpdater,
            directoryObjectPicker, interactionRequest, serviceLogonCheckHelper, setupStatusProvider)
        {
        }
    }

    public class ServiceConfigViewModelServer : ServiceConfigViewModelBase<ServiceConfigViewTranslationServer>
    {
        public ServiceConfigViewModelServer(ITranslationUpdater translationUpdater,
            IDirectoryObjectPicker directoryObjectPicker,
            IInteractionRequest interactionRequest,
            IServiceLogonCheckHelper serviceLogonCheckHelper, ISetupStatusProvider setupStatusProvider) : base(translationUpdater,
            directoryObjectPicker, interactionRequest, serviceLogonCheckHelper, setupStatusProvider)
        {
            ShowPDFCreatorServerUserRequirements = true;
        }
    }


    public abstract class ServiceConfigViewModelBase<T> : TranslatableViewModelBase<T>, IWorkflowViewModel
        where T : ServiceConfigViewTranslation, new()
    {
        internal static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        private readonly IDirectoryObjectPicker _directoryObjectPicker;
        private readonly IInteractionRequest _interactionRequest;
        private readonly IServiceLogonCheckHelper _serviceLogonCheckHelper;
        private readonly ISetupStatusProvider _setupStatusProvider;

        public System.Windows.Input.ICommand SetUserCommand { get; }

        public ExclusiveAsyncCommand ApplyCommand { get; }

        /// <summary>
        /// Starts as a fresh object and is replaced by the caller's UserInput in
        /// ExecuteWorkflowStep, so credentials entered after that point land in the shared input.
        /// </summary>
        private UserInput _userInput = new();
        private bool _useSystemAccount;
        /// <summary>
        /// Completed by a successful Apply, which ends the task returned from ExecuteWorkflowStep.
        /// </summary>
        private readonly TaskCompletionSource<object?> _taskCompletionSource = new();
        private readonly Lock _commandLock = new();

        [SuppressMessage("ReSharper", "VirtualMemberCallInConstructor")]
        public ServiceConfigViewModelBase(ITranslationUpdater translationUpdater,
            IDirectoryObjectPicker directoryObjectPicker,
            IInteractionRequest interactionRequest,
            IServiceLogonCheckHelper serviceLogonCheckHelper, ISetupStatusProvider setupStatusProvider) : base(translationUpdater)
        {
            _directoryObjectPicker = directoryObjectPicker;
            _interactionRequest = interactionRequest;
            SetUserCommand = new DelegateCommand(SelectUser);
            ApplyCommand = new ExclusiveAsyncCommand(StartInstallOrUpdate, _commandLock);
            _serviceLogonCheckHelper = serviceLogonCheckHelper;
            _setupStatusProvider = setupStatusProvider;
        }

        private async Task StartInstallOrUpdate(object obj)
        {
            // The system account needs no credentials, so any typed username and password are
            // cleared from the input.
            if (UseSystemAccount)
            {
                _userInput.ServiceUsername = "";
                _userInput.ServicePassword = "";
            }
            else if (!await UserCanRunServices())
            {
                // Returning without SetResult keeps the step waiting, so the user can correct the
                // entry and apply again.
                return;
            }
            _taskCompletionSource.SetResult(null);
        }

        private async Task<bool> UserCanRunServices()
        {
            //Check logon:
            if (_serviceLogonCheckHelper.CanLogon(Username, Password))
                return true;

            var userMessage = "";

            // A successful logon has already returned, so the text is picked only on failure. A
            // blank name asks for a user to be selected instead of reporting a logon error.
            if (string.IsNullOrWhiteSpace(Username))
            {
                userMessage = Translation.PleaseSelectUser;
            }
            else
            {
                const int ERROR_LOGON_FAILURE = 1326;
                const int ERROR_LOGON_TYPE_NOT_GRANTED = 1385;

                // The Win32 code is mapped to a message. 1326 (logon failure) gives the
                // failed-logon text, and 1385 means the account was not granted the requested
                // logon type. Any other code is passed to UnknownError.
                var lastWin32Error = _serviceLogonCheckHelper.GetLastWin32Error();
                switch (lastWin32Error)
                {
                    case ERROR_LOGON_FAILURE:
                        userMessage = Translation.LogonFailedMessage;
                        break;

                    case ERROR_LOGON_TYPE_NOT_GRANTED:
                        userMessage = Translation.NoServiceUserErrorMessage;
                        break;

                    default:
                        userMessage = Translation.UnknownError(lastWin32Error);
                        break;
                }
            }

            var interaction =
                new Interactions.MessageInteraction(userMessage, Interactions.MessageOptions.OK, Interactions.MessageIcon.Error);
            // Awaited before returning false, so the apply command does not finish until the
            // interaction's task does.
            await _interactionRequest.RaiseAsync(interaction);
            return false;
        }

        private void SelectUser(object obj)
        {
            var input = _directoryObjectPicker.InvokePickUser();
            // A cancelled or failed pick leaves the current username unchanged.
            if (!input.Success)
                return;

            Username = input.Name;
        }

        public bool UseSystemAccount
        {
            get => _useSystemAccount;
            set
            {
                _useSystemAccount = value;
                RaisePropertyChanged(nameof(UseSystemAccount));
            }
        }

        /// <summary>
        /// Only the server variant sets this to true, in its constructor.
        /// </summary>
        public bool ShowPDFCreatorServerUserRequirements { get; protected set; }

        public event EventHandler? ClosingRequest;

        public string Username
        {
            get => _userInput.ServiceUsername;

            set
            {
                _userInput.ServiceUsername = value;
                RaisePropertyChanged(nameof(Username));
            }
        }

        public string Password
        {
            get => _userInput.ServicePassword;

            set
            {
                _userInput.ServicePassword = value;
                RaisePropertyChanged(nameof(Password));
            }
        }

        public bool IsStepRequired(UserInput userInput)
        {
            // The service account is asked for only on a fresh install. On an update the step is
            // skipped.
            return !_setupStatusProvider.Status.IsUpdate;
        }

        public Task ExecuteWorkflowStep(UserInput userInput)
        {
            _userInput = userInput;
            // The returned task stays pending until ApplyCommand succeeds.
            return _taskCompletionSource.Task;
        }

        /// <summary>
        /// Makes the main window ask for confirmation before it closes during this step.
        /// </summary>
        public CloseButtonAction CloseButton() => CloseButtonAction.CloseWithWarning;
    }
}
