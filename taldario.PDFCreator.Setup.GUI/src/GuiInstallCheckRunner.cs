/*
 * Sends install-check metrics for the GUI setup. InitializeInstallCheckData fixes the start time,
 * reads the installed PDF Architect version and writes the edition's campaign to the registry.
 * Each later Run call then hands a builder lambda to the base DoRunInstallCheck. The lambda
 * forwards the stored start time and version, the current SetupStatus and the campaign supplied by
 * the base to GuiInstallCheckMetricBuilder. SetupWorkflow calls Run once with the default input
 * and again at the end.
 */
using NLog;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.Shared.Helper;
using taldario.PDFCreator.Setup.Shared.Interfaces;
using System;

namespace taldario.PDFCreator.Setup.GUI
{
    public class GuiInstallCheckRunner : InstallCheckRunnerBase, IGuiInstallCheckRunner
    {
        private readonly ISetupStatusProvider _setupStatusProvider;
        private readonly IEditionProperties _editionProperties;
        /// <summary>
        /// These fields stay default until InitializeInstallCheckData runs, so a Run without it
        /// reports a duration measured from DateTime.MinValue and no installed version.
        /// </summary>
        private DateTime _startTime;
        private Version _alreadyInstalledPdfArchitectVersion;
        private readonly IPDFCreatorRegistryHelper _pdfCreatorRegistryHelper;
        private readonly IPdfArchitectHelper _pdfArchitectHelper;
        private readonly IGuiInstallCheckMetricBuilder _guiInstallCheckMetricBuilder;
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();

        public GuiInstallCheckRunner(ISetupStatusProvider setupStatusProvider, IEditionProperties editionProperties, IPDFCreatorRegistryHelper pdfCreatorRegistryHelper, IPdfArchitectHelper pdfArchitectHelper, IGuiInstallCheckMetricBuilder guiInstallCheckMetricBuilder, IInstallCheckSender installCheckSender, IBeaconInstallCheckSender beaconInstallCheckSender) : base(installCheckSender, beaconInstallCheckSender)
        {
            _setupStatusProvider = setupStatusProvider;
            _editionProperties = editionProperties;
            _pdfCreatorRegistryHelper = pdfCreatorRegistryHelper;
            _pdfArchitectHelper = pdfArchitectHelper;
            _guiInstallCheckMetricBuilder = guiInstallCheckMetricBuilder;
        }

        /// <summary>
        /// Must run before Run. It fixes the start time used for Duration and reads the installed
        /// PDF Architect version that the metric builder reports.
        /// </summary>
        public void InitializeInstallCheckData()
        {
            _startTime = DateTime.Now;
            _alreadyInstalledPdfArchitectVersion = _pdfArchitectHelper.GetInstalledPdfArchitectVersion();

            _pdfCreatorRegistryHelper.WriteCampaignIfNotEmpty(_editionProperties.Campaign);
        }

        public bool Run(UserInput userInput)
        {
            // The status object is the provider's single shared instance, so the metric reads its
            // values as they stand when the builder runs.
            var setupStatus = _setupStatusProvider.Status;

            return DoRunInstallCheck(_pdfCreatorRegistryHelper,
                campaign => _guiInstallCheckMetricBuilder.Build(userInput, setupStatus, _startTime, _alreadyInstalledPdfArchitectVersion, _editionProperties, campaign),
                userInput.ProxySettings, _editionProperties, _logger);
        }
    }
}
