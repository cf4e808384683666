namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public interface IPDFCreatorRegistryHelper
    {
        string GetInternalLicenseServerUrl();
        string ReadCampaign();
        void WriteCampaignIfNotEmpty(string campaign);
        void DeleteLsa();
        void WriteLicenseKey(string licenseKey);
        void WriteLicenseCheckDeferredAt(string timeStamp);
    }
}
