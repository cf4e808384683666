/*
 * Collects key-value pairs behind a read-only view; adding a key that already exists overwrites
 * its value without throwing, so the last value for a key wins.
 */
using System.Collections.Generic;

namespace taldario.PDFCreator.Conversion.Jobs.Jobs
{
    public class UserToken
    {
        private readonly Dictionary<string, string> _keyValuePairs = new Dictionary<string, string>();

        public IReadOnlyDictionary<string, string> KeyValuePairs => _keyValuePairs;

        public void AddKeyValuePair(string key, string value)
        {
            _keyValuePairs[key] = value;
        }
    }
}
