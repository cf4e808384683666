using System;
using System.IO;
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

        /// <summary>
        /// Appends the edition's folder name unless the directory already ends with it.
        /// </summary>
        public string EnsurePDFCreatorFolder(string dir)
        {
            var trimmed = dir.TrimEnd('\\', '/');
            return string.Equals(Path.GetFileName(trimmed), _editionProperties.InstallFolderName, StringComparison.OrdinalIgnoreCase)
                ? trimmed
                : Path.Combine(trimmed, _editionProperties.InstallFolderName);
        }

        /// <summary>
        /// Whether a file can be written in the directory, or in its nearest existing parent where
        /// it does not exist yet.
        /// </summary>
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
}
