// Stand-in for the WixSharpHelpers library (not served): installed-program lookups from the
// uninstall entries of the Windows registry.
using System;
using System.Collections.Generic;
using System.Linq;

namespace WixSharpHelpers
{
    /// <summary>
    /// One uninstall entry: its key name and values.
    /// </summary>
    public class UninstallEntry
    {
        public string KeyName { get; set; } = "";
        public string DisplayName { get; set; } = "";
        public string DisplayVersion { get; set; } = "";
        public bool SystemComponent { get; set; }

        /// <summary>
        /// The highest DisplayVersion that parses, null where none does.
        /// </summary>
        public static Version LatestVersion(IEnumerable<UninstallEntry> entries)
        {
            return entries.Select(entry => Version.TryParse(entry.DisplayVersion, out var version) ? version : null)
                .Where(version => version != null).DefaultIfEmpty().Max();
        }
    }
}
