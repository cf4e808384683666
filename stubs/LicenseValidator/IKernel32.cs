// Stand-in for the taldario.LicenseValidator library (not served). The key syntax check and
// RemoveDashes are real; the license-server client refuses every activation, and nothing here
// makes or accepts a key.
using System;

namespace taldario.LicenseValidator.Interface.Tools
{
    public interface IKernel32
    {
        Version GetWindowsVersion();
    }
}
