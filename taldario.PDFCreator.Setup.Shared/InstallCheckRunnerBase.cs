using System;
using NLog;
using taldario.PDFCreator.Setup.Shared.Helper;
using taldario.PDFCreator.Setup.Shared.Interfaces;

namespace taldario.PDFCreator.Setup.Shared
{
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
        /// Builds the metric with the campaign stored in the registry, else the edition's, and
        /// sends it to both senders. Never throws: a failure is logged and returns false.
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
