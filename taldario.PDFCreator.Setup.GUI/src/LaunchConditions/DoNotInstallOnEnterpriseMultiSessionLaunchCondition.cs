/*
 * Stops setup on a Windows Enterprise multi-session system. On such a system it logs the reason,
 * stores EnterpriseMultiSessionDetected in the shared status and returns that value. In
 * interactive mode it first shows an error message with More information and Cancel buttons, and
 * opens an information page when More information is chosen. Any other system passes with
 * ExitReason.None.
 */
using NLog;
using taldario.Obsidian;
using taldario.PDFCreator.Setup.GUI.Commands;
using taldario.PDFCreator.Setup.GUI.Interactions;
using taldario.PDFCreator.Setup.GUI.Translations;
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.Shared.Helper;
using Translatable;

namespace taldario.PDFCreator.Setup.GUI.LaunchConditions;

public class DoNotInstallOnEnterpriseMultiSessionLaunchCondition : LaunchConditionBase
{
    private readonly ITerminalServerDetection _terminalServerDetection;
    private readonly IUrlOpenCommand _urlOpenCommand;
    private readonly ISetupStatusProvider _setupStatusProvider;
    private readonly IInteractionInvoker _interactionInvoker;
    private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

    public DoNotInstallOnEnterpriseMultiSessionLaunchCondition(ITranslationFactory translationFactory,
        ITerminalServerDetection terminalServerDetection, IUrlOpenCommand urlOpenCommand,
        ISetupStatusProvider setupStatusProvider, IInteractionInvoker interactionInvoker) : base(translationFactory)
    {
        _terminalServerDetection = terminalServerDetection;
        _urlOpenCommand = urlOpenCommand;
        _setupStatusProvider = setupStatusProvider;
        _interactionInvoker = interactionInvoker;
    }

    public override ExitReason CheckCondition(bool isInteractive)
    {
        if (!_terminalServerDetection.IsWindowsEnterpriseMultiSession())
        {
            return ExitReason.None;
        }

        // The message appears only in interactive mode. The log entry and the exit reason are set
        // in both modes.
        if (isInteractive)
        {
            NotifyUser();
        }

        Logger.Error(
            "PDFCreator Professional or PDFCreator Terminal Server is required for a Windows Enterprise multi-session environment.");
        _setupStatusProvider.Status.ExitReason = ExitReason.EnterpriseMultiSessionDetected;

        return ExitReason.EnterpriseMultiSessionDetected;
    }

    private void NotifyUser()
    {
        // Two translated sentences joined by one line break. With MoreInfoCancel, the left button
        // carries More information and reports MessageResponse.MoreInfo.
        var interaction = new MessageInteraction(Translation.ProfessionalOrTerminalServerRequiredForMultiSession
            + "\n" + Translation.LikeToLearnTheseEditions, MessageOptions.MoreInfoCancel, MessageIcon.Error);
        _interactionInvoker.Invoke(interaction);

        // A Cancel response opens nothing.
        if (interaction.Response == MessageResponse.MoreInfo)
        {
            _urlOpenCommand.Execute(
                "https://go.vendor-site.example/pdfcreator/setup/enterprise-multi-session-info");
        }
    }
}
