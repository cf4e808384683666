/*
 * Works out the default install directory for an edition: it prefers the path recorded by an
 * existing install in the machine registry, falls back to the PROGRAMFILES folder, and uses a
 * fixed path if either lookup throws.
 */
using Microsoft.Win32;
using taldario.PDFCreator.Setup.Shared;
using SystemInterface.IO;
using System;

namespace taldario.PDFCreator.Setup.GUI
{
    public class DefaultInstallPathProvider : IDefaultInstallPathProvider
    {
        private readonly IEditionProperties _editionProperties;

        public DefaultInstallPathProvider(IEditionProperties editionProperties)
        {
            _editionProperties = editionProperties;
        }

        /// <summary>
        /// Uses ApplicationPath from an existing install when it is present and not empty.
        /// Otherwise it joins PROGRAMFILES with the edition folder name.
        /// </summary>
        public string GetPath()
        {
            try
            {
                // A missing key gives null here, and the null-conditional operators on the next
                // line then turn that into a null installDir.
                using var programKey = Registry.LocalMachine.OpenSubKey($@"SOFTWARE\taldario\{_editionProperties.InstallFolderName}\Program");
                var installDir = programKey?.GetValue("ApplicationPath")?.ToString();

                if (!string.IsNullOrEmpty(installDir))
                    return installDir;

                return PathSafe.Combine(Environment.GetEnvironmentVariable("PROGRAMFILES"), _editionProperties.InstallFolderName);
            }
            catch (Exception)
            {
                // Any failure, such as a registry access error, still yields a usable path.
                return $@"C:\Program Files\{_editionProperties.InstallFolderName}";
            }
        }
    }
}
