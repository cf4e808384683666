// Stand-in for the taldario.LicenseValidator library (not served). The key syntax check and
// RemoveDashes are real; the license-server client refuses every activation, and nothing here
// makes or accepts a key.
using System.Linq;
using taldario.LicenseValidator.Interface.Tools;

namespace taldario.LicenseValidator.Interface
{
    /// <summary>
    /// A key is six groups of five letters or digits, the groups optionally joined by dashes.
    /// </summary>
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
}
