// Stand-in for the taldario.LicenseValidator library (not served). The key syntax check and
// RemoveDashes are real; the license-server client refuses every activation, and nothing here
// makes or accepts a key.
using System;
using System.Linq;
using Optional;
using taldario.LicenseValidator.Interface.Data;
using taldario.LicenseValidator.Interface.Tools;

namespace taldario.LicenseValidator.Interface.Data
{
    public class Activation
    {
        public string Campaign { get; set; } = "";
        public DateTime ActivatedTill { get; set; }

        public static string RemoveDashes(string licenseKey) => licenseKey.Replace("-", "");
    }

    public enum LicenseErrorCode
    {
        ServerRefused,
        InvalidKey
    }

    public class LicenseError
    {
        public LicenseError(LicenseErrorCode code)
        {
            Code = code;
        }

        public LicenseErrorCode Code { get; }
    }
}

namespace taldario.LicenseValidator.Interface.Tools
{
    public enum ValidationResult
    {
        Ok,
        InvalidLength,
        InvalidCharacters
    }

    public interface IKernel32
    {
        Version GetWindowsVersion();
    }

    public class Kernel32 : IKernel32
    {
        public Version GetWindowsVersion() => Environment.OSVersion.Version;
    }

    public interface IMachineInfoHelper
    {
        string GetMachineName();
    }

    public class MachineInfoHelper : IMachineInfoHelper
    {
        public string GetMachineName() => Environment.MachineName;
    }
}

namespace taldario.LicenseValidator.Interface
{
    public interface ILicenseKeySyntaxChecker
    {
        ValidationResult ValidateLicenseKey(string licenseKey);
    }

    /// <summary>A key is six groups of five letters or digits, the groups optionally joined by dashes.</summary>
    public class LicenseKeySyntaxChecker : ILicenseKeySyntaxChecker
    {
        public ValidationResult ValidateLicenseKey(string licenseKey)
        {
            var groups = (licenseKey ?? "").Split('-');
            var key = string.Concat(groups);
            if (key.Length != 30 || (groups.Length != 1 && (groups.Length != 6 || groups.Any(group => group.Length != 5))))
                return ValidationResult.InvalidLength;

            return key.All(char.IsAsciiLetterOrDigit) ? ValidationResult.Ok : ValidationResult.InvalidCharacters;
        }
    }

    public interface ILicenseChecker
    {
        Option<Activation, LicenseError> ActivateWithoutSaving(string licenseKey);

        /// <summary>Checks the activation text that the license server issued for the key elsewhere.</summary>
        Option<Activation, LicenseError> ActivateOfflineWithoutSaving(string licenseKey, string activationText);
        void SaveActivation(Activation activation);
    }

    /// <summary>Stand-in for the license-server client: the server refuses every activation.</summary>
    public class LicenseServerStandInChecker : ILicenseChecker
    {
        public Option<Activation, LicenseError> ActivateWithoutSaving(string licenseKey)
            => Option.None<Activation, LicenseError>(new LicenseError(LicenseErrorCode.ServerRefused));

        public Option<Activation, LicenseError> ActivateOfflineWithoutSaving(string licenseKey, string activationText)
            => ActivateWithoutSaving(licenseKey);

        public void SaveActivation(Activation activation)
        {
        }
    }
}
