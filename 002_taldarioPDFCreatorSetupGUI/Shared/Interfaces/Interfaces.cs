using System;
using taldario.PDFCreator.Setup.Shared.Helper;

namespace taldario.PDFCreator.Setup.Shared.Interfaces
{
    public interface IPdfArchitectHelper
    {
        /// <summary>Null where PDF Architect is not installed.</summary>
        Version GetInstalledPdfArchitectVersion();

        bool IsLatestVersionIsInstalled();
    }

    public interface IInstallCheckSender
    {
        bool Send(InstallCheckMetric metric, ProxySettings proxySettings);
    }

    public interface IBeaconInstallCheckSender
    {
        bool Send(InstallCheckMetric metric, ProxySettings proxySettings);
    }

    public interface IInstallIdGenerator
    {
        string GetInstallId();
    }
}
