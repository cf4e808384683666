using System.Collections.Generic;
using NLog;
using ProjectConstants;
using taldario.LicenseValidator.Interface.Tools;
using taldario.PDFCreator.Setup.Shared.Helper;
using taldario.PDFCreator.Setup.Shared.Interfaces;

namespace taldario.PDFCreator.Setup.Shared
{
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

        /// <summary>
        /// The machine's part of the metric.
        /// </summary>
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
}
