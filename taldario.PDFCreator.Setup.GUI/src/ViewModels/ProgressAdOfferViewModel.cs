/*
 * A progress step that also shows the ad panel. It exposes a delay task for the minimum display
 * time, eight seconds by default, which starts again each time the step runs.
 */
using System;
using System.Threading.Tasks;
using taldario.PDFCreator.Setup.GUI.Installer;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared.Translations;

namespace taldario.PDFCreator.Setup.GUI.ViewModels
{
    /// <summary>
    /// The progress step that shows the ad panel for at least the minimum display time.
    /// </summary>
    public class ProgressAdOfferViewModel : ProgressViewModel
    {
        /// <summary>
        /// Starts as a completed task, so before the first run there is nothing to wait for.
        /// </summary>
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
            // The delay starts before the base step, so time spent in the base step counts toward
            // the minimum. A base step of five seconds with the default leaves about three seconds
            // on the delay.
            _minimumDisplayTimeTask = Task.Delay(MinimumDisplayTime);
            return base.ExecuteWorkflowStep(userInput);
        }
    }
}
