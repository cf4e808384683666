// Stand-in for the SystemInterface library (not served): the registry behind an interface, backed
// by the Windows registry.
namespace SystemInterface.Microsoft.Win32
{
    public class RegistryWrap : IRegistry
    {
        public object GetValue(string keyName, string valueName, object defaultValue)
            => global::Microsoft.Win32.Registry.GetValue(keyName, valueName, defaultValue);

        public void SetValue(string keyName, string valueName, object value)
            => global::Microsoft.Win32.Registry.SetValue(keyName, valueName, value);

        public void DeleteValue(string keyName, string valueName)
        {
            var separator = keyName.IndexOf('\\');
            var root = keyName.Substring(0, separator) == "HKEY_CURRENT_USER"
                ? global::Microsoft.Win32.Registry.CurrentUser
                : global::Microsoft.Win32.Registry.LocalMachine;
            using (var key = root.OpenSubKey(keyName.Substring(separator + 1), true))
                key?.DeleteValue(valueName, false);
        }
    }
}
