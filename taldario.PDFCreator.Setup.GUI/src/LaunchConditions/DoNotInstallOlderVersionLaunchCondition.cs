/*
 * Blocks setup when a newer version is already installed, and otherwise records in the shared
 * status whether this run counts as an update. An installation found through the Inno Setup GUID
 * is treated as an update without any version check. Otherwise the version registered under the
 * MSI upgrade code is compared with this setup's version. A newer installed version gives
 * CriticalError, with an error message only in interactive mode. An equal version is not an
 * update, and an older one is.
 */
using NLog;
using taldario.Obsidian;
using taldario.PDFCreator.Setup.GUI.Interactions;
using taldario.PDFCreator.Setup.GUI.Translations;
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.Shared.Helper;
using Translatable;
using WixSharpHelpers;

namespace taldario.PDFCreator.Setup.GUI.LaunchConditions;

public class DoNotInstallOlderVersionLaunchCondition : LaunchConditionBase
{
    private readonly ICurrentVersionHelper _versionHelper;
    private readonly ISetupStatusProvider _setupStatusProvider;
    private readonly IInnoSetupHelper _innoSetupHelper;
    private readonly IInteractionInvoker _interactionInvoker;
    private readonly IMsiHelper _msiHelper;
    private readonly IEditionProperties _editionProperties;
    private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

    public DoNotInstallOlderVersionLaunchCondition(ITranslationFactory translationFactory,
        ICurrentVersionHelper versionHelper, ISetupStatusProvider setupStatusProvider,
        IInnoSetupHelper innoSetupHelper, IInteractionInvoker interactionInvoker, IMsiHelper msiHelper,
        IEditionProperties editionProperties) : base(translationFactory)
    {
        _versionHelper = versionHelper;
        _setupStatusProvider = setupStatusProvider;
        _innoSetupHelper = innoSetupHelper;
        _interactionInvoker = interactionInvoker;
        _msiHelper = msiHelper;
        _editionProperties = editionProperties;
    }

    public override ExitReason CheckCondition(bool isInteractive)
    {
        // The Inno Setup check runs first, and a match skips the MSI version comparison entirely.
        if (_innoSetupHelper.IsProductInstalled(_editionProperties.InnoSetupInstallGuid))
        {
            _setupStatusProvider.Status.IsUpdate = true;
            return ExitReason.None;
        }

        var installedVersion = _msiHelper.GetInstalledVersion(_editionProperties.MsiUpgradeCodeGuid);

        // Null means nothing is registered under the upgrade code. IsUpdate is left unchanged in
        // this case.
        if (installedVersion == null)
        {
            //No PDFCreator was installed
            return ExitReason.None;
        }

        var thisVersion = _versionHelper.GetApplicationVersion();

        // The installed version is newer than this setup. The error is logged and the status is
        // set whether or not the message was shown.
        if (installedVersion > thisVersion)
        {
            if (isInteractive)
            {
                var interaction = new MessageInteraction(Translation.HigherVersionInstalled,
                    MessageOptions.OK, MessageIcon.Error);
                _interactionInvoker.Invoke(interaction);
            }

            Logger.Error($"Version {thisVersion} can not be installed over {installedVersion}.");
            _setupStatusProvider.Status.IsUpdate = false;

            _setupStatusProvider.Status.ExitReason = ExitReason.CriticalError;
            return ExitReason.CriticalError;
        }

        // Reinstalling the same version is not counted as an update. Only an installed version
        // lower than this one reaches the IsUpdate = true line below.
        if (installedVersion == thisVersion)
        {
            _setupStatusProvider.Status.IsUpdate = false;
            return ExitReason.None;
        }

        _setupStatusProvider.Status.IsUpdate = true;

        return ExitReason.None;
    }
}
