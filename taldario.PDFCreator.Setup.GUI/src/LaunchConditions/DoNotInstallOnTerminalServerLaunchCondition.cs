/*
 * Stops setup with UnsupportedOS on a machine that runs remote desktop services, unless it is a
 * Windows Enterprise multi-session system. In interactive mode a Yes/No error message is shown
 * first, and Yes opens an information page. The log entry and the status exit reason are set in
 * both modes.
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

public class DoNotInstallOnTerminalServerLaunchCondition : LaunchConditionBase
{
    private readonly ITerminalServerDetection _terminalServerDetection;
    private readonly IUrlOpenCommand _urlOpenCommand;
    private readonly ISetupStatusProvider _setupStatusProvider;
    private readonly IInteractionInvoker _interactionInvoker;
    private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

    public DoNotInstallOnTerminalServerLaunchCondition(ITranslationFactory translationFactory,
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
        // Example: a terminal server that is also multi-session returns None here. The
        // multi-session condition fails it instead, so the two conditions never both fail for the
        // same detection results.
        if (!_terminalServerDetection.IsTerminalServer() || _terminalServerDetection.IsWindowsEnterpriseMultiSession())
        {
            return ExitReason.None;
        }

        if (isInteractive)
        {
            NotifyUser();
        }

        Logger.Error("PDFCreator Terminal Server is required for machines running remote desktop services.");
        _setupStatusProvider.Status.ExitReason = ExitReason.UnsupportedOS;

        return ExitReason.UnsupportedOS;
    }

    private void NotifyUser()
    {
        // A blank line separates the two sentences. Unlike the multi-session message, this one
        // uses Yes and No buttons.
        var interaction = new MessageInteraction(Translation.TerminalServerIsRequired
            + "\n\n" + Translation.LikeToLearnMoreAboutTerminalServer,
            MessageOptions.YesNo, MessageIcon.Error);
        _interactionInvoker.Invoke(interaction);

        if (interaction.Response == MessageResponse.Yes)
        {
            _urlOpenCommand.Execute("https://go.vendor-site.example/pdfcreator/setup/terminal-server-info");
        }
    }
}
