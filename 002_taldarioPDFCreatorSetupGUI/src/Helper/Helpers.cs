using System;
using System.IO;
using System.Runtime.InteropServices;
using ProjectConstants;
using taldario.PDFCreator.Setup.Shared;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public class InstallDirectoryHelper : IInstallDirectoryHelper
    {
        private readonly IEditionProperties _editionProperties;

        public InstallDirectoryHelper(IEditionProperties editionProperties)
        {
            _editionProperties = editionProperties;
        }

        /// <summary>Appends the edition's folder name unless the directory already ends with it.</summary>
        public string EnsurePDFCreatorFolder(string dir)
        {
            var trimmed = dir.TrimEnd('\\', '/');
            return string.Equals(Path.GetFileName(trimmed), _editionProperties.InstallFolderName, StringComparison.OrdinalIgnoreCase)
                ? trimmed
                : Path.Combine(trimmed, _editionProperties.InstallFolderName);
        }

        /// <summary>Whether a file can be written in the directory, or in its nearest existing parent where it does not exist yet.</summary>
        public bool CheckAccess(string installDirectory)
        {
            try
            {
                var directory = new DirectoryInfo(installDirectory);
                while (!directory.Exists)
                    directory = directory.Parent ?? throw new DirectoryNotFoundException(installDirectory);

                var probe = Path.Combine(directory.FullName, Guid.NewGuid() + ".tmp");
                File.WriteAllText(probe, "");
                File.Delete(probe);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }

    /// <summary>Checks a service logon with the account's credentials.</summary>
    public class ServiceLogonCheckHelper : IServiceLogonCheckHelper
    {
        private const int LogonTypeService = 5;
        private const int LogonProviderDefault = 0;
        private int _lastWin32Error;

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool LogonUser(string userName, string domain, string password, int logonType, int logonProvider, out IntPtr token);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr handle);

        /// <summary>A name given as DOMAIN\user or user@domain; a plain name logs on at this machine.</summary>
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
