/*
 * Runs the install without the wizard: it validates the license, write access to the install
 * directory and the service logon in that order, then starts the installer. Each failed check
 * returns its own ExitReason before any installation happens. The license check has three paths:
 * skip it when an empty checker builder is injected, store a deferred key in the registry, or
 * activate online and persist the activation only once it proves valid.
 */
using NLog;
using taldario.LicenseValidator.Interface;
using taldario.LicenseValidator.Interface.Data;
using taldario.LicenseValidator.Interface.Tools;
using taldario.PDFCreator.Setup.GUI.Helper;
using taldario.PDFCreator.Setup.GUI.Installer;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.Shared.Helper;
using taldario.PDFCreator.Setup.Shared.Translations;
using System;
using System.Globalization;
using System.Threading.Tasks;

namespace taldario.PDFCreator.Setup.GUI
{
    public class VerySilentInstaller : IVerySilentInstaller
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        private readonly ILicenseCheckerBuilder _licenseCheckerBuilder;
        private readonly ILicenseStatusHelper _licenseStatusHelper;
        private readonly ISetupRunner _setupRunner;
        private readonly IInstallDirectoryHelper _installDirectoryHelper;
        private readonly IServiceLogonCheckHelper _serviceLogonCheckHelper;
        private readonly IPDFCreatorRegistryHelper _pdfCreatorRegistryHelper;
        private readonly ILicenseKeySyntaxChecker _licenseKeySyntaxChecker;

        public VerySilentInstaller(ILicenseCheckerBuilder licenseCheckerBuilder, ILicenseStatusHelper licenseStatusHelper,
          ISetupRunner setupRunner, IInstallDirectoryHelper installDirectoryHelper, IServiceLogonCheckHelper serviceLogonCheckHelper,
          IPDFCreatorRegistryHelper pdfCreatorRegistryHelper, ILicenseKeySyntaxChecker licenseKeySyntaxChecker)
        {
            _licenseCheckerBuilder = licenseCheckerBuilder;
            _licenseStatusHelper = licenseStatusHelper;
            _setupRunner = setupRunner;
            _installDirectoryHelper = installDirectoryHelper;
            _serviceLogonCheckHelper = serviceLogonCheckHelper;
            _pdfCreatorRegistryHelper = pdfCreatorRegistryHelper;
            _licenseKeySyntaxChecker = licenseKeySyntaxChecker;
        }

        public async Task<ExitReason> Run(UserInput userInput)
        {
            // The checks run in a fixed order, so a run with a bad license never reaches the
            // directory or service logon checks.
            if (!DoLicenseCheck(userInput))
                return ExitReason.ExitBecauseLicenseCheckFailed;

            if (!_installDirectoryHelper.CheckAccess(userInput.InstallDirectory))
                return ExitReason.ExitBecauseUserCouldNotWriteToInstallDir;

            if (!CheckServiceLogon(userInput))
                return ExitReason.ExitBecauseServiceLogonCheckFailed;

            var installResult = await _setupRunner.RunInstall(userInput);
            return installResult.ExitReason;
        }

        private bool DoLicenseCheck(UserInput userInput)
        {
            // An EmptyLicenseCheckerBuilder means no license check is performed, so every key
            // passes, including a missing one.
            if (_licenseCheckerBuilder is EmptyLicenseCheckerBuilder)
                return true;

            Optional.Option<Activation, LicenseError> result;

            // On the deferred path the key is checked only for syntax and is never activated here.
            if (userInput.DeferLicenseCheck)
            {
                var licenseKey = userInput.LicenseKey;

                // With no key given, a deferred check passes without writing anything to the
                // registry.
                if (string.IsNullOrEmpty(licenseKey))
                    return true;

                if (_licenseKeySyntaxChecker.ValidateLicenseKey(licenseKey) !=
                    ValidationResult.Ok)
                {
                    Logger.Log("The provided license key does not contain correct syntax");
                    Logger.Log("The setup is exiting");
                    Logger.Log("Finish");
                    return false;
                }

                // The key is written to the registry only after it has passed the syntax check.
                SaveDeferredLicenseCheckData(licenseKey);
                Logger.Log("Finish");
                return true;
            }

            var licenseChecker = _licenseCheckerBuilder.GetLicenseChecker(userInput.ProxySettings, userInput.InternalLicenseServerUrl);

            // The key is activated without storing the result first, so that a rejected key leaves
            // no saved activation behind.
            result = licenseChecker.ActivateWithoutSaving(userInput.LicenseKey);
            var licenseStatus = _licenseStatusHelper.DetermineLicenseStatus(result, new ActivationTranslation());

            if (!licenseStatus.LicenseIsValid)
            {
                Logger.Error("License check failed: " + licenseStatus.StatusString);
                return false;
            }

            // The campaign and the activation are written only after the license is confirmed as
            // valid. The activation is saved only when the result actually holds one.
            _pdfCreatorRegistryHelper.WriteCampaignIfNotEmpty(licenseStatus.Campaign);
            result.MatchSome(activation => { licenseChecker.SaveActivation(activation); });

            return true;
        }

        private bool CheckServiceLogon(UserInput userInput)
        {
            // A missing or whitespace-only username skips the check. In that case the password is
            // not checked at all.
            if (string.IsNullOrWhiteSpace(userInput.ServiceUsername))
                return true;
            return _serviceLogonCheckHelper.CanLogon(userInput.ServiceUsername, userInput.ServicePassword);
        }

        private void SaveDeferredLicenseCheckData(string licenseKey)
        {
            Logger.Log("Start");

            Logger.Log("Deleting LSA from registry");
            // The LSA is removed before the new key is written, so the registry does not keep an
            // activation that belongs to a different key.
            _pdfCreatorRegistryHelper.DeleteLsa();

            Logger.Log("Writing provided license key to registry");
            licenseKey = Activation.RemoveDashes(licenseKey); // In registry is key without dashes
            _pdfCreatorRegistryHelper.WriteLicenseKey(licenseKey);

            Logger.Log("Writing timestamp to LicenseCheckDeferredAt key in registry");
            // The "o" format writes the UTC time as an ISO 8601 round-trip string, independent of
            // the machine's culture.
            var timeStamp = DateTime.UtcNow.ToString("o", CultureInfo.InvariantCulture);
            _pdfCreatorRegistryHelper.WriteLicenseCheckDeferredAt(timeStamp);
        }
    }
}
