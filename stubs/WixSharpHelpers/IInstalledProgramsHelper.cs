// Stand-in for the WixSharpHelpers library (not served): installed-program lookups from the
// uninstall entries of the Windows registry.
using System;
using System.Collections.Generic;

namespace WixSharpHelpers
{
    public interface IInstalledProgramsHelper
    {
        /// <summary>
        /// Display names of the installed MSI products with one of the upgrade codes.
        /// </summary>
        List<string> GetInstalledMsiPrograms(IEnumerable<Guid> upgradeCodes, bool includeSystemComponents);

        /// <summary>
        /// Display names of the installed Inno Setup products with one of the app ids.
        /// </summary>
        List<string> GetInstalledInnoSetupPrograms(IEnumerable<string> appIds);
    }
}
