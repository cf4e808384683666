// Stand-in for the WixSharpHelpers library (not served): installed-program lookups from the
// uninstall entries of the Windows registry.
using System;

namespace WixSharpHelpers
{
    public interface IMsiHelper
    {
        /// <summary>
        /// The version of the installed product with the upgrade code, null where none is
        /// installed.
        /// </summary>
        Version GetInstalledVersion(Guid upgradeCode);
    }
}
