/*
 * Download takes extra string parameters and yields a string. The other members take a file name
 * or a temp installer path. Together they let a downloaded file be validated, copied into an
 * install directory and installed in the background, either as separate calls or through the
 * combined member.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public interface IPdfArchitectInstallerHelper
    {
        Task<string> Download(IReadOnlyDictionary<string, string> additionalParameters);

        bool DownloadedFileIsValid(string fileName);

        void CopyAndInstallInBackground(string installDirectory, string tempInstallerFilePath);

        string CopyInstallerToInstallDir(string installDirectory, string tempInstallerFilePath);

        void InstallInBackground(string tempInstallerFilePath);
    }
}
