// Stand-in for the WixSharpHelpers library (not served): installed-program lookups from the
// uninstall entries of the Windows registry.
using System;
using System.Collections.Generic;
using System.Linq;

namespace WixSharpHelpers
{
    public class InstalledProgramsHelper : IInstalledProgramsHelper, IMsiHelper, IInnoSetupHelper
    {
        private readonly UninstallEntries _entries;

        public InstalledProgramsHelper(UninstallEntries entries)
        {
            _entries = entries;
        }

        private IEnumerable<UninstallEntry> MsiEntries(Guid upgradeCode)
        {
            var productCodes = _entries.ProductCodes(upgradeCode).ToList();
            return _entries.Read().Where(entry => productCodes.Contains(entry.KeyName, StringComparer.OrdinalIgnoreCase));
        }

        private IEnumerable<UninstallEntry> InnoSetupEntries(string appId)
        {
            return _entries.Read().Where(entry => string.Equals(entry.KeyName, appId + "_is1", StringComparison.OrdinalIgnoreCase));
        }

        public List<string> GetInstalledMsiPrograms(IEnumerable<Guid> upgradeCodes, bool includeSystemComponents)
        {
            return upgradeCodes.SelectMany(MsiEntries).Where(entry => includeSystemComponents || !entry.SystemComponent)
                .Select(entry => entry.DisplayName).Distinct().ToList();
        }

        public List<string> GetInstalledInnoSetupPrograms(IEnumerable<string> appIds)
        {
            return appIds.SelectMany(InnoSetupEntries).Select(entry => entry.DisplayName).Distinct().ToList();
        }

        public Version GetInstalledVersion(Guid upgradeCode)
        {
            return UninstallEntry.LatestVersion(MsiEntries(upgradeCode));
        }

        public bool IsProductInstalled(string appId) => InnoSetupEntries(appId).Any();
    }
}
