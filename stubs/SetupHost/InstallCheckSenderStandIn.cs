// Plain stand-ins for what the setup's host provides on Windows: the Windows Installer engine,
// the install-check senders and the directory object picker.
using NLog;
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.Shared.Helper;
using taldario.PDFCreator.Setup.Shared.Interfaces;

namespace SetupHost
{
    /// <summary>
    /// Stand-in for both install-check senders: logs the metric instead of sending it.
    /// </summary>
    public class InstallCheckSenderStandIn : IInstallCheckSender, IBeaconInstallCheckSender
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        public bool Send(InstallCheckMetric metric, ProxySettings proxySettings)
        {
            Logger.Info($"Install check: {metric.Product} {metric.Version} {metric.SetupMode} {metric.ExitReason} {metric.ExitWorkflowStep} after {metric.Duration} s");
            return true;
        }
    }
}
