// Stand-in for the WixSharpHelpers library (not served): installed-program lookups from the
// uninstall entries of the Windows registry.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;

namespace WixSharpHelpers
{
    public interface IInstalledProgramsHelper
    {
        /// <summary>Display names of the installed MSI products with one of the upgrade codes.</summary>
        List<string> GetInstalledMsiPrograms(IEnumerable<Guid> upgradeCodes, bool includeSystemComponents);

        /// <summary>Display names of the installed Inno Setup products with one of the app ids.</summary>
        List<string> GetInstalledInnoSetupPrograms(IEnumerable<string> appIds);
    }

    public interface IMsiHelper
    {
        /// <summary>The version of the installed product with the upgrade code, null where none is installed.</summary>
        Version GetInstalledVersion(Guid upgradeCode);
    }

    public interface IInnoSetupHelper
    {
        bool IsProductInstalled(string appId);
    }

    /// <summary>One uninstall entry: its key name and values.</summary>
    public class UninstallEntry
    {
        public string KeyName { get; set; } = "";
        public string DisplayName { get; set; } = "";
        public string DisplayVersion { get; set; } = "";
        public bool SystemComponent { get; set; }

        /// <summary>The highest DisplayVersion that parses, null where none does.</summary>
        public static Version LatestVersion(IEnumerable<UninstallEntry> entries)
        {
            return entries.Select(entry => Version.TryParse(entry.DisplayVersion, out var version) ? version : null)
                .Where(version => version != null).DefaultIfEmpty().Max();
        }
    }

    public class UninstallEntries
    {
        private const string UninstallKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
        private const string UpgradeCodesKey = @"SOFTWARE\Classes\Installer\UpgradeCodes";

        public virtual IEnumerable<UninstallEntry> Read()
        {
            foreach (var view in new[] { RegistryView.Registry64, RegistryView.Registry32 })
            using (var root = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, view))
            using (var uninstall = root.OpenSubKey(UninstallKey))
            {
                foreach (var name in uninstall?.GetSubKeyNames() ?? Array.Empty<string>())
                using (var key = uninstall.OpenSubKey(name))
                {
                    yield return new UninstallEntry
                    {
                        KeyName = name,
                        DisplayName = key?.GetValue("DisplayName")?.ToString() ?? "",
                        DisplayVersion = key?.GetValue("DisplayVersion")?.ToString() ?? "",
                        SystemComponent = Equals(key?.GetValue("SystemComponent"), 1)
                    };
                }
            }
        }

        /// <summary>Product codes registered for an upgrade code, as braced GUIDs.</summary>
        public virtual IEnumerable<string> ProductCodes(Guid upgradeCode)
        {
            using (var key = Registry.LocalMachine.OpenSubKey($@"{UpgradeCodesKey}\{Packed(upgradeCode)}"))
                return (key?.GetValueNames() ?? Array.Empty<string>()).Select(Unpacked).ToList();
        }

        /// <summary>Windows Installer keeps GUIDs with each group's characters reversed, pairwise in the last two groups.</summary>
        private static string Packed(Guid guid)
        {
            var n = guid.ToString("N").ToUpperInvariant();
            string Reverse(string s) => new string(s.Reverse().ToArray());
            string Pairs(string s) => string.Concat(Enumerable.Range(0, s.Length / 2).Select(i => $"{s[2 * i + 1]}{s[2 * i]}"));
            return Reverse(n.Substring(0, 8)) + Reverse(n.Substring(8, 4)) + Reverse(n.Substring(12, 4)) + Pairs(n.Substring(16));
        }

        private static string Unpacked(string packed)
        {
            var n = Packed(Guid.ParseExact(packed, "N")).ToLowerInvariant();
            return Guid.ParseExact(n, "N").ToString("B").ToUpperInvariant();
        }
    }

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
