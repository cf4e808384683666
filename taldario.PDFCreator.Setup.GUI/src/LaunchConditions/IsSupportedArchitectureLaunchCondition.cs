/*
 * Decides whether setup may continue on the detected processor architecture. CheckCondition
 * returns ExitReason.None when the architecture is supported. Otherwise, in interactive runs, it
 * first shows an error message, then logs the failure, records UnsupportedArchitecture in the
 * shared setup status and returns that same reason.
 */
using taldario.Obsidian;
using taldario.PDFCreator.Setup.GUI.Interactions;
using taldario.PDFCreator.Setup.GUI.Translations;
using taldario.PDFCreator.Setup.Shared;
using System.Runtime.InteropServices;
using Translatable;
using NLog;
using taldario.PDFCreator.Setup.Shared.Helper;

namespace taldario.PDFCreator.Setup.GUI.LaunchConditions
{
    /// <summary>
    /// Blocks setup on unsupported processor architectures, and tells the user in interactive runs.
    /// </summary>
    public class IsSupportedArchitectureLaunchCondition : LaunchConditionBase
    {
        private readonly ISetupStatusProvider _setupStatusProvider;
        private readonly IInteractionInvoker _interactionInvoker;
        private IArchitectureHelper _architectureHelper;
        private readonly ILogger _logger = LogManager.GetCurrentClassLogger();

        public IsSupportedArchitectureLaunchCondition(ITranslationFactory translationFactory,
            ISetupStatusProvider setupStatusProvider,
            IInteractionInvoker interactionInvoker, IArchitectureHelper architectureHelper) : base(translationFactory)
        {
            _setupStatusProvider = setupStatusProvider;
            _interactionInvoker = interactionInvoker;
            _architectureHelper = architectureHelper;
        }

        public override ExitReason CheckCondition(bool isInteractive)
        {
            var architecture = _architectureHelper.GetArchitecture();
            // The architecture comes from the injected helper, but whether it is supported is
            // decided by ArchitectureHelperSingleton.Instance.
            if (ArchitectureHelperSingleton.Instance.IsSupportedArchitecture(architecture))
            {
                return ExitReason.None;
            }

            // Silent runs only log the error and record the status.
            if (isInteractive)
            {
                NotifyUser(_architectureHelper.GetArchitecture());
            }

            _logger.Error("The architecture {0} is not supported!", architecture);
            // The status gets the same value that is returned, so both report the same reason.
            _setupStatusProvider.Status.ExitReason = ExitReason.UnsupportedArchitecture;

            return ExitReason.UnsupportedArchitecture;
        }

        /// <summary>
        /// The dialog text names the detected architecture.
        /// </summary>
        private void NotifyUser(Architecture architecture)
        {
            // MessageOptions.OK shows only the left button, so the dialog can only be confirmed or
            // closed. The user's response is never read, because the message only informs.
            var interaction = new MessageInteraction(Translation.FormatArchitectureNotSupported(architecture),
                MessageOptions.OK,
                MessageIcon.Error);
            _interactionInvoker.Invoke(interaction);
        }
    }
}
