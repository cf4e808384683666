using taldario.PDFCreator.Setup.Shared.Helper;

namespace taldario.PDFCreator.Setup.Shared.Interfaces
{
    public interface IBeaconInstallCheckSender
    {
        bool Send(InstallCheckMetric metric, ProxySettings proxySettings);
    }
}
