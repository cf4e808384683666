/*
 * Refuses setup while any program listed as incompatible with this edition is installed, whether
 * it is found through MSI or Inno Setup. The names from both sources are merged into one
 * translated message that names the edition. The message is shown in interactive mode and logged
 * in both modes. UninstallRequired is then stored in the shared status and returned.
 */
using NLog;
using taldario.Obsidian;
using taldario.PDFCreator.Setup.GUI.Interactions;
using taldario.PDFCreator.Setup.GUI.Translations;
using taldario.PDFCreator.Setup.Shared;
using System.Collections.Generic;
using Translatable;
using WixSharpHelpers;

namespace taldario.PDFCreator.Setup.GUI.LaunchConditions;

public class IncompatibleProgramIsInstalledLaunchCondition : LaunchConditionBase
{
    private readonly IInstalledProgramsHelper _installedProgramsHelper;
    private readonly ISetupStatusProvider _setupStatusProvider;
    private readonly IInteractionInvoker _interactionInvoker;
    private readonly IEditionProperties _editionProperties;

    private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

    public IncompatibleProgramIsInstalledLaunchCondition(ITranslationFactory translationFactory,
        ISetupStatusProvider setupStatusProvider, IInteractionInvoker interactionInvoker,
        IInstalledProgramsHelper installedProgramsHelper, IEditionProperties editionProperties) : base(
        translationFactory)
    {
        _setupStatusProvider = setupStatusProvider;
        _interactionInvoker = interactionInvoker;
        _installedProgramsHelper = installedProgramsHelper;
        _editionProperties = editionProperties;
    }

    public override ExitReason CheckCondition(bool isInteractive)
    {
        var incompatibleMsiProgramNames = _installedProgramsHelper.GetInstalledMsiPrograms(_editionProperties.InCompatibleProductsMsi, false);
        var incompatibleInnoSetupProgramNames =
            _installedProgramsHelper.GetInstalledInnoSetupPrograms(_editionProperties.InCompatibleProductsInnoSetup);

        // With no match from either source, setup continues and the status is left unchanged.
        if (incompatibleMsiProgramNames.Count == 0 && incompatibleInnoSetupProgramNames.Count == 0)
        {
            //no incompatible program was found
            return ExitReason.None;
        }

        // The MSI result list is extended in place with the Inno Setup names. The message
        // therefore lists the MSI programs first, followed by the Inno Setup ones.
        var incompatibleProgramNames = incompatibleMsiProgramNames;
        incompatibleProgramNames.AddRange(incompatibleInnoSetupProgramNames);

        var message = Translation.IncompatibleProgramInstalled(_editionProperties.EditionName, incompatibleProgramNames);

        if (isInteractive)
        {
            NotifyUser(message);
        }

        Logger.Error(message);
        _setupStatusProvider.Status.ExitReason = ExitReason.UninstallRequired;

        return ExitReason.UninstallRequired;
    }

    /// <summary>
    /// A plain OK message. The response is not read, because the exit reason is set whatever the
    /// user chooses.
    /// </summary>
    private void NotifyUser(string message)
    {
        var interaction = new MessageInteraction(message,
            MessageOptions.OK, MessageIcon.Error);
        _interactionInvoker.Invoke(interaction);
    }
}
