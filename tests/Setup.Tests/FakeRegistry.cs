/*
 * Keeps every value in one dictionary under the key "keyName|valueName".
 */
using System.Collections.Generic;
using System.Linq;
using SystemInterface.Microsoft.Win32;

namespace Setup.Tests
{
    /// <summary>
    /// An in-memory registry.
    /// </summary>
    public class FakeRegistry : IRegistry
    {
        public Dictionary<string, object> Values { get; } = new Dictionary<string, object>();

        /// <summary>
        /// A stored value is returned; otherwise the default is returned only if some value exists
        /// under the same key, else null. After SetValue("K", "A", 1), GetValue("K", "B", 5) is 5
        /// and GetValue("J", "B", 5) is null.
        /// </summary>
        public object GetValue(string keyName, string valueName, object defaultValue)
            => Values.TryGetValue(keyName + "|" + valueName, out var value) ? value : Values.Keys.Any(k => k.StartsWith(keyName + "|")) ? defaultValue : null;

        public void SetValue(string keyName, string valueName, object value) => Values[keyName + "|" + valueName] = value;

        public void DeleteValue(string keyName, string valueName) => Values.Remove(keyName + "|" + valueName);
    }
}
