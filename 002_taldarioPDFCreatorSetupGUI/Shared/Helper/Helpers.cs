using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using NLog;
using Optional;
using ProjectConstants;
using SystemInterface.Microsoft.Win32;
using taldario.LicenseValidator.Interface;
using taldario.LicenseValidator.Interface.Data;
using taldario.PDFCreator.Setup.Shared.Interfaces;
using taldario.PDFCreator.Setup.Shared.Translations;
using WixSharpHelpers;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public class AssemblyHelper : IAssemblyHelper
    {
        public string GetAssemblyDirectory() => Path.GetDirectoryName(Assembly.GetEntryAssembly()?.Location ?? AppContext.BaseDirectory);
    }

    public class ArchitectureHelper : IArchitectureHelper
    {
        public Architecture GetArchitecture() => RuntimeInformation.OSArchitecture;
    }

    /// <summary>The architectures that the setup's packages run on: x86, and x64 (which 64-bit Arm runs too).</summary>
    public class ArchitectureHelperSingleton
    {
        public static ArchitectureHelperSingleton Instance { get; } = new ArchitectureHelperSingleton();

        private ArchitectureHelperSingleton()
        {
        }

        public bool IsSupportedArchitecture(Architecture architecture)
            => architecture == Architecture.X86 || architecture == Architecture.X64 || architecture == Architecture.Arm64;
    }

    /// <summary>Reads the Windows product options and edition from the registry.</summary>
    public class TerminalServerDetection : ITerminalServerDetection
    {
        private const string ProductOptions = @"HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Control\ProductOptions";
        private const string CurrentVersion = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion";
        private readonly IRegistry _registry;

        public TerminalServerDetection(IRegistry registry)
        {
            _registry = registry;
        }

        /// <summary>A server (not a workstation) whose product suite has remote desktop services for several users.</summary>
        public bool IsTerminalServer()
        {
            var productType = _registry.GetValue(ProductOptions, "ProductType", null) as string ?? "WinNT";
            var suite = _registry.GetValue(ProductOptions, "ProductSuite", null) as string[] ?? Array.Empty<string>();
            return productType != "WinNT" && suite.Contains("Terminal Server") && !suite.Contains("Single User TS");
        }

        public bool IsWindowsEnterpriseMultiSession()
            => string.Equals(_registry.GetValue(CurrentVersion, "EditionID", null) as string, "ServerRdsh", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>The product's values under its key of WindowsInformation.</summary>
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

    /// <summary>The standby instance holds the standby mutex while it runs.</summary>
    public class PDFCreatorStandbyHelper : IPDFCreatorStandbyHelper
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        public static bool IsStandbyRunning() => MutexNames.PdfCreatorStandby.IsHeld();

        public void ShutdownAsync() => Task.Run(() => Shutdown(TimeSpan.FromSeconds(30)));

        public void Shutdown(TimeSpan timeout)
        {
            if (!IsStandbyRunning())
                return;

            Logger.Info("Shutting down the PDFCreator standby instance");
            var stopwatch = Stopwatch.StartNew();
            foreach (var process in Process.GetProcessesByName(MutexNames.PdfCreatorStandby.DisplayName))
            {
                using (process)
                {
                    process.Kill();
                    process.WaitForExit((int)Math.Max(0, (timeout - stopwatch.Elapsed).TotalMilliseconds));
                }
            }

            while (IsStandbyRunning() && stopwatch.Elapsed < timeout)
                Thread.Sleep(100);
        }
    }

    public static class MutexNameExtension
    {
        /// <summary>Whether a running program holds the mutex.</summary>
        public static bool IsHeld(this MutexName mutexName)
        {
            if (!Mutex.TryOpenExisting(mutexName.Mutex, out var mutex))
                return false;
            mutex.Dispose();
            return true;
        }
    }

    public class PdfArchitectHelper : IPdfArchitectHelper
    {
        private readonly UninstallEntries _uninstallEntries;

        public PdfArchitectHelper(UninstallEntries uninstallEntries)
        {
            _uninstallEntries = uninstallEntries;
        }

        public Version GetInstalledPdfArchitectVersion()
        {
            return UninstallEntry.LatestVersion(_uninstallEntries.Read()
                .Where(entry => entry.DisplayName.StartsWith("PDF Architect", StringComparison.OrdinalIgnoreCase)));
        }

        /// <summary>A Major of 9 or higher counts as latest.</summary>
        public bool IsLatestVersionIsInstalled() => GetInstalledPdfArchitectVersion()?.Major >= 9;
    }

    /// <summary>One id for the whole setup run.</summary>
    public class InstallIdGenerator : IInstallIdGenerator
    {
        private readonly string _installId = Guid.NewGuid().ToString();

        public string GetInstallId() => _installId;
    }

    public class LicenseCheckerBuilder : ILicenseCheckerBuilder
    {
        public ILicenseChecker GetLicenseChecker(ProxySettings proxySettings, string internalLicenseServerUrl)
            => new LicenseServerStandInChecker();
    }

    /// <summary>Registered for the free edition, which has no license check.</summary>
    public class EmptyLicenseCheckerBuilder : ILicenseCheckerBuilder
    {
        public ILicenseChecker GetLicenseChecker(ProxySettings proxySettings, string internalLicenseServerUrl) => null;
    }

    public class LicenseStatusHelper : ILicenseStatusHelper
    {
        public LicenseStatus DetermineLicenseStatus(Option<Activation, LicenseError> activationResult, ActivationTranslation translation)
        {
            return activationResult.Match(
                activation => activation.ActivatedTill > DateTime.Now
                    ? new LicenseStatus { LicenseIsValid = true, StatusString = translation.ActivationValid, Campaign = activation.Campaign }
                    : new LicenseStatus { StatusString = translation.ActivationExpired },
                error => new LicenseStatus
                {
                    StatusString = error.Code == LicenseErrorCode.ServerRefused ? translation.ServerRefused : translation.InvalidKey
                });
        }
    }

    public static class LoggerExtensions
    {
        public static void Log(this Logger logger, string message) => logger.Info(message);
    }
}
