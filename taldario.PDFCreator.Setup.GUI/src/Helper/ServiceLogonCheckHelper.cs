/*
 * Tests credentials by calling the Win32 LogonUser with the service logon type and default
 * provider, closing the returned token at once on success. On failure the code from
 * Marshal.GetLastWin32Error is stored in a field that GetLastWin32Error returns, and a later
 * success does not reset it.
 */
using System;
using System.Runtime.InteropServices;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    /// <summary>
    /// Checks a service logon with the account's credentials.
    /// </summary>
    public class ServiceLogonCheckHelper : IServiceLogonCheckHelper
    {
        private const int LogonTypeService = 5;
        private const int LogonProviderDefault = 0;
        private int _lastWin32Error;

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool LogonUser(string userName, string domain, string password, int logonType, int logonProvider, out IntPtr token);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr handle);

        /// <summary>
        /// A name given as DOMAIN\user or user@domain; a plain name logs on at this machine.
        /// </summary>
        public bool CanLogon(string fullUserName, string password)
        {
            var parts = fullUserName.Split('\\');
            var domain = parts.Length == 2 ? parts[0] : fullUserName.Contains('@') ? null : ".";
            var user = parts[parts.Length - 1];
            if (LogonUser(user, domain, password, LogonTypeService, LogonProviderDefault, out var token))
            {
                CloseHandle(token);
                return true;
            }

            _lastWin32Error = Marshal.GetLastWin32Error();
            return false;
        }

        public int GetLastWin32Error() => _lastWin32Error;
    }
}
