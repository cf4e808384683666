// Stand-in for the WixSharpHelpers library (not served): installed-program lookups from the
// uninstall entries of the Windows registry.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;

namespace WixSharpHelpers
{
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

        /// <summary>
        /// Product codes registered for an upgrade code, as braced GUIDs.
        /// </summary>
        public virtual IEnumerable<string> ProductCodes(Guid upgradeCode)
        {
            using (var key = Registry.LocalMachine.OpenSubKey($@"{UpgradeCodesKey}\{Packed(upgradeCode)}"))
                return (key?.GetValueNames() ?? Array.Empty<string>()).Select(Unpacked).ToList();
        }

        /// <summary>
        /// Windows Installer keeps GUIDs with each group's characters reversed, pairwise in the
        /// last two groups.
        /// </summary>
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
}
