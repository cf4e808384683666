// Stand-in for the taldario.LicenseValidator library (not served). The key syntax check and
// RemoveDashes are real; the license-server client refuses every activation, and nothing here
// makes or accepts a key.
using Optional;
using taldario.LicenseValidator.Interface.Data;

namespace taldario.LicenseValidator.Interface
{
    /// <summary>
    /// Stand-in for the license-server client: the server refuses every activation.
    /// </summary>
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
