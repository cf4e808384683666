using System;
using System.Collections.Generic;
using NLog;
using ProjectConstants;
using taldario.LicenseValidator.Interface.Tools;
using taldario.PDFCreator.Setup.Shared.Helper;
using taldario.PDFCreator.Setup.Shared.Interfaces;

namespace taldario.PDFCreator.Setup.Shared
{
    /// <summary>What one install check reports of a setup run and of the machine.</summary>
    public class InstallCheckMetric
    {
        public string InstallId { get; set; } = "";
        public string MachineName { get; set; } = "";
        public Version WindowsVersion { get; set; }
        public string Architecture { get; set; } = "";
        public bool IsTerminalServer { get; set; }
        public List<string> AdditionalComponents { get; set; } = new List<string>();
        public bool AdvancedSettingsOpened { get; set; }
        public string Campaign { get; set; } = "";
        public bool DeferredLicenseCheck { get; set; }
        public int Duration { get; set; }
        public ExitReason ExitReason { get; set; }
        public ExitStatus ExitStatus { get; set; }
        public WorkflowStep ExitWorkflowStep { get; set; }
        public bool IsUpdate { get; set; }
        public string LanguageIso2LetterCode { get; set; } = "";
        public Version PdfArchitectInstalledVersion { get; set; }
        public bool PdfArchitectLatestAlreadyInstalled { get; set; }
        public PdfArchitectSecondChance PdfArchitectSecondChance { get; set; }
        public bool PdfArchitectUnselected { get; set; }
        public string Product { get; set; } = "";
        public SetupMode SetupMode { get; set; }
        public SetupType SetupType { get; set; }
        public Version Version { get; set; }
    }

    public abstract class InstallCheckMetricBuilderBase
    {
        protected readonly Logger Logger = LogManager.GetCurrentClassLogger();
        private readonly IMachineInfoHelper _machineInfoHelper;
        private readonly IKernel32 _kernel32;
        private readonly ITerminalServerDetection _terminalServerDetection;
        private readonly IArchitectureHelper _architectureHelper;
        private readonly IInstallIdGenerator _installIdGenerator;

        protected InstallCheckMetricBuilderBase(IMachineInfoHelper machineInfoHelper, IKernel32 kernel32,
            ITerminalServerDetection terminalServerDetection, IArchitectureHelper architectureHelper, IInstallIdGenerator installIdGenerator)
        {
            _machineInfoHelper = machineInfoHelper;
            _kernel32 = kernel32;
            _terminalServerDetection = terminalServerDetection;
            _architectureHelper = architectureHelper;
            _installIdGenerator = installIdGenerator;
        }

        /// <summary>The machine's part of the metric.</summary>
        protected InstallCheckMetric BuildInstallCheckMetricBase()
        {
            return new InstallCheckMetric
            {
                InstallId = _installIdGenerator.GetInstallId(),
                MachineName = _machineInfoHelper.GetMachineName(),
                WindowsVersion = _kernel32.GetWindowsVersion(),
                Architecture = _architectureHelper.GetArchitecture().ToString(),
                IsTerminalServer = _terminalServerDetection.IsTerminalServer()
            };
        }

        protected string BaseGetProductString(PDFCreatorProductId productId) => productId.ToString();

        protected void LogInstallCheckMetric(InstallCheckMetric metric)
        {
            Logger.Debug("Install check metric: " + string.Join(", ", Describe(metric)));
        }

        private static IEnumerable<string> Describe(InstallCheckMetric metric)
        {
            foreach (var property in typeof(InstallCheckMetric).GetProperties())
            {
                var value = property.GetValue(metric);
                yield return $"{property.Name}={(value is IEnumerable<string> list ? string.Join("|", list) : value)}";
            }
        }
    }

    public abstract class InstallCheckRunnerBase
    {
        private readonly IInstallCheckSender _installCheckSender;
        private readonly IBeaconInstallCheckSender _beaconInstallCheckSender;

        protected InstallCheckRunnerBase(IInstallCheckSender installCheckSender, IBeaconInstallCheckSender beaconInstallCheckSender)
        {
            _installCheckSender = installCheckSender;
            _beaconInstallCheckSender = beaconInstallCheckSender;
        }

        /// <summary>
        /// Builds the metric with the campaign stored in the registry, else the edition's, and sends
        /// it to both senders. Never throws: a failure is logged and returns false.
        /// </summary>
        protected bool DoRunInstallCheck(IPDFCreatorRegistryHelper registryHelper, Func<string, InstallCheckMetric> buildMetric,
            ProxySettings proxySettings, IEditionProperties editionProperties, Logger logger)
        {
            try
            {
                var campaign = registryHelper.ReadCampaign();
                var metric = buildMetric(string.IsNullOrEmpty(campaign) ? editionProperties.Campaign : campaign);
                var sent = _installCheckSender.Send(metric, proxySettings);
                return _beaconInstallCheckSender.Send(metric, proxySettings) && sent;
            }
            catch (Exception ex)
            {
                logger.Error(ex, "The install check could not be sent");
                return false;
            }
        }
    }
}
