/*
 * Drives the setup window. Run walks the injected workflow steps in order, shows each required
 * step's content and close-button rule, and awaits the step before moving on. The close command
 * reads the current close-button rule, may ask the user to confirm, then calls
 * SetExitStatusCancelled and raises ClosingRequest. If any step throws, the remaining steps are
 * skipped and the error step's content is shown with the exception.
 */
using NLog;
using taldario.Obsidian;
using taldario.Obsidian.Trigger;
using taldario.PDFCreator.Setup.GUI.Commands;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.Shared.Helper;
using taldario.PDFCreator.Setup.Shared.Translations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Input;

namespace taldario.PDFCreator.Setup.GUI.ViewModels
{
    public class MainWindowViewModel : TranslatableViewModelBase<Translations.MainWindowTranslation>
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private readonly ICurrentVersionHelper _versionHelper;
        private readonly ISetupStatusProvider _setupStatusProvider;
        private readonly IErrorStep _errorStep;
        private readonly IList<IWorkflowStep> _steps;
        private UserControl _windowContent = null!;
        /// <summary>
        /// Set by Run for each step and invoked by the close command before ClosingRequest, so the
        /// exit status is updated before the window goes away.
        /// </summary>
        public Action? SetExitStatusCancelled;

        private CloseButtonAction _closeButtonAction;

        public IInteractionRequest InteractionRequest { get; }
        public IEditionProperties EditionProperties { get; }

        public string SetupVersion => "PDFCreator " + EditionProperties.EditionName + " " + _versionHelper.FormatWithThreeDigits();
        public event EventHandler? ClosingRequest;
        public ICommand UrlOpenCommand { get; }
        public AsyncCommand CloseWindowCommand { get; }
        public ExitReason ExitReason => _setupStatusProvider.Status.ExitReason;

        public UserControl WindowContent
        {
            get { return _windowContent; }
            set
            {
                _windowContent = value;
                RaisePropertyChanged(nameof(WindowContent));
            }
        }

        /// <summary>
        /// Derived from CloseButtonAction and has no backing field, so its change notification
        /// comes from that property's setter.
        /// </summary>
        public bool ShowCloseButton => CloseButtonAction != CloseButtonAction.Hidden;

        private CloseButtonAction CloseButtonAction
        {
            get { return _closeButtonAction; }
            set
            {
                _closeButtonAction = value;
                RaisePropertyChanged(nameof(ShowCloseButton));
                // Notifies bound controls to re-query whether the close command can run now that
                // the rule has changed.
                CloseWindowCommand.RaiseCanExecuteChanged();
            }
        }

        private async Task CloseWindowExecute(object o)
        {
            // With CloseWithWarning the user must answer Yes to the question. Any other response
            // leaves the window open and the exit status untouched.
            if (CloseButtonAction == CloseButtonAction.CloseWithWarning)
            {
                var interaction = new Interactions.MessageInteraction(Translation.CloseAndCancel, Interactions.MessageOptions.YesNo, Interactions.MessageIcon.Question);
                interaction = await InteractionRequest.RaiseAsync(interaction);

                if (interaction.Response == Interactions.MessageResponse.Yes)
                {
                    Logger.Info("Setup window was closed after user query");
                    SetExitStatusCancelled?.Invoke();
                    ClosingRequest!.Invoke(o, EventArgs.Empty);
                }
            }
            else
            {
                Logger.Info("Setup window was closed");
                SetExitStatusCancelled?.Invoke();
                ClosingRequest!.Invoke(o, EventArgs.Empty);
            }
        }

        public MainWindowViewModel(ITranslationUpdater translationUpdater, ICurrentVersionHelper versionHelper,
            IEnumerable<IWorkflowStep> workflowSteps, IInteractionRequest interactionRequest,
            ISetupStatusProvider setupStatusProvider, IErrorStep errorStep, IEditionProperties editionProperties,
            IUrlOpenCommand urlOpenCommand) : base(translationUpdater)
        {
            _versionHelper = versionHelper;
            _setupStatusProvider = setupStatusProvider;
            _errorStep = errorStep;
            // Materialized once so that the step order and the step instances stay fixed while Run
            // iterates.
            _steps = workflowSteps.ToList();
            InteractionRequest = interactionRequest;
            EditionProperties = editionProperties;
            UrlOpenCommand = urlOpenCommand;
            CloseWindowCommand = new AsyncCommand(CloseWindowExecute);
        }

        public async Task Run(UserInput userInput)
        {
            try
            {
                Logger.Info("Starting PDFCreator " + _versionHelper.FormatWithThreeDigits() + " setup");

                // Steps run one at a time in the injected order. A step whose IsStepRequired
                // returns false is skipped without changing the window content.
                foreach (var step in _steps)
                {
                    if (step.IsStepRequired(userInput))
                    {
                        _setupStatusProvider.Status.CurrentStep = step.StepId;
                        // Adds the handlers attached to ClosingRequest at this moment to the
                        // step's event, so those handlers run when the step raises its own
                        // ClosingRequest.
                        step.ClosingRequest += ClosingRequest;
                        // Replaced for every step, so closing the window uses the rule of the step
                        // on screen. Closing during FinalStep, FreeFinalStep or ErrorStep never
                        // marks the exit as Cancelled.
                        SetExitStatusCancelled = () =>
                        {
                            if (step is not FinalStep && step is not FreeFinalStep && step is not ErrorStep)
                            {
                                _setupStatusProvider.Status.ExitStatus = ExitStatus.Cancelled;
                            }
                        };
                        // Content and close rule are switched before the step is awaited, so the
                        // window shows this step while it runs.
                        WindowContent = step.WindowContent;
                        CloseButtonAction = step.CloseButtonAction;
                        Logger.Info("Executing step: " + step.StepId);
                        await step.ExecuteStep(userInput);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from a step ends the loop. The error step replaces the content,
                // and its own close rule applies while ShowError is awaited.
                WindowContent = _errorStep.WindowContent;
                CloseButtonAction = _errorStep.CloseButtonAction;
                Logger.Error("There was an exception while trying to execute the setup:" + Environment.NewLine + ex.Message);
                await _errorStep.ShowError(ex);
            }
        }
    }
}
