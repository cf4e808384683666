using taldario.LicenseValidator.Interface;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    /// <summary>
    /// Registered for the free edition, which has no license check.
    /// </summary>
    public class EmptyLicenseCheckerBuilder : ILicenseCheckerBuilder
    {
        public ILicenseChecker GetLicenseChecker(ProxySettings proxySettings, string internalLicenseServerUrl) => null;
    }
}
