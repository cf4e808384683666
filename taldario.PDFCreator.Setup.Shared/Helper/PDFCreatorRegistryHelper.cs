using ProjectConstants;
using SystemInterface.Microsoft.Win32;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    /// <summary>
    /// The product's values under its key of WindowsInformation.
    /// </summary>
    public class PDFCreatorRegistryHelper : IPDFCreatorRegistryHelper
    {
        private readonly IRegistry _registry;
        private readonly string _key;

        public PDFCreatorRegistryHelper(IRegistry registry, IEditionProperties editionProperties)
        {
            _registry = registry;
            _key = editionProperties.InstallCheckProductID == PDFCreatorProductId.PDFCreatorServer
                ? WindowsInformation.RegkeyHklmPDFCreatorServer
                : WindowsInformation.RegkeyHklmPDFCreator;
        }

        public string GetInternalLicenseServerUrl() => _registry.GetValue(_key, "InternalLicenseServerUrl", "")?.ToString() ?? "";

        public string ReadCampaign() => _registry.GetValue(_key, "Campaign", "")?.ToString() ?? "";

        public void WriteCampaignIfNotEmpty(string campaign)
        {
            if (!string.IsNullOrEmpty(campaign))
                _registry.SetValue(_key, "Campaign", campaign);
        }

        public void DeleteLsa() => _registry.DeleteValue(_key, "LSA");

        public void WriteLicenseKey(string licenseKey) => _registry.SetValue(_key, "LicenseKey", licenseKey);

        public void WriteLicenseCheckDeferredAt(string timeStamp) => _registry.SetValue(_key, "LicenseCheckDeferredAt", timeStamp);
    }
}
