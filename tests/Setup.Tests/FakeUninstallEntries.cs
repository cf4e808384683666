/*
 * Serves uninstall entries from a list the tests fill, and maps an upgrade code to at most one
 * product code, giving none where the dictionary has no entry for it.
 */
using System;
using System.Collections.Generic;
using WixSharpHelpers;

namespace Setup.Tests
{
    public class FakeUninstallEntries : UninstallEntries
    {
        public List<UninstallEntry> Entries { get; } = new List<UninstallEntry>();
        public Dictionary<Guid, string> Products { get; } = new Dictionary<Guid, string>();

        public override IEnumerable<UninstallEntry> Read() => Entries;

        public override IEnumerable<string> ProductCodes(Guid upgradeCode)
            => Products.TryGetValue(upgradeCode, out var code) ? new[] { code } : Array.Empty<string>();
    }
}
