// Stand-in for the taldario.LicenseValidator library (not served). The key syntax check and
// RemoveDashes are real; the license-server client refuses every activation, and nothing here
// makes or accepts a key.
using System;

namespace taldario.LicenseValidator.Interface.Data
{
    public class Activation
    {
        public string Campaign { get; set; } = "";
        public DateTime ActivatedTill { get; set; }

        public static string RemoveDashes(string licenseKey) => licenseKey.Replace("-", "");
    }
}
