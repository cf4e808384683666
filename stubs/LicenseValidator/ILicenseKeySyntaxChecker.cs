// Stand-in for the taldario.LicenseValidator library (not served). The key syntax check and
// RemoveDashes are real; the license-server client refuses every activation, and nothing here
// makes or accepts a key.
using taldario.LicenseValidator.Interface.Tools;

namespace taldario.LicenseValidator.Interface
{
    public interface ILicenseKeySyntaxChecker
    {
        ValidationResult ValidateLicenseKey(string licenseKey);
    }
}
