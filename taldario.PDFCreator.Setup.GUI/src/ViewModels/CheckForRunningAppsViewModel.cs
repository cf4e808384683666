/*
 * Blocks the setup while any known program mutex is held. IsStepRequired checks the mutexes once.
 * When the step starts, it asks the user to close the listed programs and checks again after each
 * Retry, and it completes the step once none is held. Any other answer marks the setup as
 * cancelled and asks the window to close, without completing the step.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ProjectConstants;
using taldario.Obsidian.Trigger;
using taldario.PDFCreator.Setup.GUI.Interactions;
using taldario.PDFCreator.Setup.GUI.Translations;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.Shared.Helper;

namespace taldario.PDFCreator.Setup.GUI.ViewModels
{
    /// <summary>
    /// Required while a program of the product runs; asks to close it.
    /// </summary>
    public class CheckForRunningAppsViewModel : WorkflowViewModelBase
    {
        private readonly IInteractionRequest _interactionRequest;
        private readonly ISetupStatusProvider _setupStatusProvider;

        public CheckForRunningAppsViewModel(IInteractionRequest interactionRequest, ISetupStatusProvider setupStatusProvider)
        {
            _interactionRequest = interactionRequest;
            _setupStatusProvider = setupStatusProvider;
        }

        /// <summary>
        /// Returns the display name of each entry in MutexNames.KnownProgramMutex whose mutex is
        /// currently held, in list order.
        /// </summary>
        public static List<string> RunningPrograms()
        {
            return MutexNames.KnownProgramMutex.Where(name => name.IsHeld()).Select(name => name.DisplayName).ToList();
        }

        public override bool IsStepRequired(UserInput userInput) => RunningPrograms().Any();

        protected override async Task OnStepStarted()
        {
            List<string> running;
            // The list is rebuilt on every pass, so each message names only the programs still
            // running.
            while ((running = RunningPrograms()).Any())
            {
                var interaction = await _interactionRequest.RaiseAsync(new MessageInteraction(
                    new CheckForRunningAppsTranslation().PleaseClosePrograms(running), MessageOptions.RetryCancel, MessageIcon.Warning));
                if (interaction.Response != MessageResponse.Retry)
                {
                    // The status is set before RequestClosing, so whatever handles the close
                    // already sees the cancellation.
                    _setupStatusProvider.Status.ExitStatus = ExitStatus.Cancelled;
                    RequestClosing();
                    return;
                }
            }

            CompleteStep();
        }
    }
}
