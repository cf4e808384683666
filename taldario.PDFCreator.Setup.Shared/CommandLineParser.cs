using System;
using System.Collections.Generic;

namespace taldario.PDFCreator.Setup.Shared
{
    /// <summary>
    /// Reads switches given as /Name or /Name=value; names are case-insensitive, and a later
    /// switch of the same name replaces an earlier one.
    /// </summary>
    public class CommandLineParser
    {
        private readonly Dictionary<string, string> _arguments = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public CommandLineParser(string[] args)
        {
            foreach (var arg in args)
            {
                if (!arg.StartsWith("/") || arg.Length < 2)
                    continue;

                var separator = arg.IndexOf('=');
                if (separator < 0)
                    _arguments[arg.Substring(1)] = null;
                else
                    _arguments[arg.Substring(1, separator - 1)] = arg.Substring(separator + 1);
            }
        }

        public bool HasArgument(string name) => _arguments.ContainsKey(name);

        public bool HasArgumentWithValue(string name) => !string.IsNullOrEmpty(GetArgument(name));

        public string GetArgument(string name) => _arguments.TryGetValue(name, out var value) ? value : null;
    }
}
