// Stand-in for the taldario.LicenseValidator library (not served). The key syntax check and
// RemoveDashes are real; the license-server client refuses every activation, and nothing here
// makes or accepts a key.
using Optional;
using taldario.LicenseValidator.Interface.Data;

namespace taldario.LicenseValidator.Interface
{
    public interface ILicenseChecker
    {
        Option<Activation, LicenseError> ActivateWithoutSaving(string licenseKey);

        /// <summary>
        /// Checks the activation text that the license server issued for the key elsewhere.
        /// </summary>
        Option<Activation, LicenseError> ActivateOfflineWithoutSaving(string licenseKey, string activationText);
        void SaveActivation(Activation activation);
    }
}
