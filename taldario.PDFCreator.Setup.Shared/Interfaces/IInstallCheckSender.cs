using taldario.PDFCreator.Setup.Shared.Helper;

namespace taldario.PDFCreator.Setup.Shared.Interfaces
{
    public interface IInstallCheckSender
    {
        bool Send(InstallCheckMetric metric, ProxySettings proxySettings);
    }
}
