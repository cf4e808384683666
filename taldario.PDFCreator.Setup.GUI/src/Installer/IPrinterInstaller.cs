/*
 * Printer setup: installs or updates printers when required, from an install directory and missing
 * printer names, or adds one printer through a helper executable; both yield a boolean task.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace taldario.PDFCreator.Setup.GUI.Installer
{
    public interface IPrinterInstaller
    {
        Task<bool> InstallOrUpdatePrinterIfRequired(string installDir, IEnumerable<string> missingPrinters);

        Task<bool> AddPrinter(string printerHelperExe, string printerName);
    }
}
