// Stand-in for the SystemInterface library (not served): the registry behind an interface, backed
// by the Windows registry.
namespace SystemInterface.Microsoft.Win32
{
    public interface IRegistry
    {
        /// <summary>
        /// Null where the key is absent, the default value where only the value is absent.
        /// </summary>
        object GetValue(string keyName, string valueName, object defaultValue);

        void SetValue(string keyName, string valueName, object value);

        void DeleteValue(string keyName, string valueName);
    }
}
