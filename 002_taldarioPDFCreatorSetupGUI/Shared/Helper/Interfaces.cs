using System;
using System.Runtime.InteropServices;
using Optional;
using taldario.LicenseValidator.Interface;
using taldario.LicenseValidator.Interface.Data;
using taldario.PDFCreator.Setup.Shared.Translations;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public interface ICurrentVersionHelper
    {
        Version GetApplicationVersion();
        string FormatWithThreeDigits();
    }

    public interface IAssemblyHelper
    {
        string GetAssemblyDirectory();
    }

    public interface IRuntimeFileLocationProvider
    {
        string MsiFilePath { get; }
    }

    public interface IArchitectureHelper
    {
        Architecture GetArchitecture();
    }

    public interface ITerminalServerDetection
    {
        bool IsTerminalServer();
        bool IsWindowsEnterpriseMultiSession();
    }

    public interface IPDFCreatorRegistryHelper
    {
        string GetInternalLicenseServerUrl();
        string ReadCampaign();
        void WriteCampaignIfNotEmpty(string campaign);
        void DeleteLsa();
        void WriteLicenseKey(string licenseKey);
        void WriteLicenseCheckDeferredAt(string timeStamp);
    }

    public interface IPDFCreatorStandbyHelper
    {
        /// <summary>Shuts a running standby instance down in the background.</summary>
        void ShutdownAsync();

        /// <summary>Shuts a running standby instance down and waits for it at most the timeout.</summary>
        void Shutdown(TimeSpan timeout);
    }

    public class ProxySettings
    {
        public string ProxyAddress { get; set; } = "";
        public string ProxyUsername { get; set; } = "";
        public string ProxyPassword { get; set; } = "";
    }

    public interface ILicenseCheckerBuilder
    {
        ILicenseChecker GetLicenseChecker(ProxySettings proxySettings, string internalLicenseServerUrl);
    }

    public class LicenseStatus
    {
        public bool LicenseIsValid { get; set; }
        public string StatusString { get; set; } = "";
        public string Campaign { get; set; } = "";
    }

    public interface ILicenseStatusHelper
    {
        LicenseStatus DetermineLicenseStatus(Option<Activation, LicenseError> activationResult, ActivationTranslation translation);
    }
}
