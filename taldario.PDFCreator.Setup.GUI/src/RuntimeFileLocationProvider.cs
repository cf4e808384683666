/*
 * Resolves the installer's runtime files relative to the running assembly's directory. The printer
 * helper and license paths are fixed names there. MsiFilePath searches the directory tree on every
 * read. On a 32-bit OS with no x86 MSI present, it builds that file by running Octodiff.exe to
 * patch the x64 MSI with a delta file.
 */
using taldario.PDFCreator.Setup.Shared.Helper;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using SystemInterface.IO;

namespace taldario.PDFCreator.Setup.GUI;

public class RuntimeFileLocationProvider : IRuntimeFileLocationProvider
{
    public RuntimeFileLocationProvider(IAssemblyHelper assemblyHelper)
    {
        RuntimePath = assemblyHelper.GetAssemblyDirectory();
    }

    private string RuntimePath { get; }

    public string PrinterHelperPath => PathSafe.Combine(RuntimePath, "PrinterHelper.exe");

    public string LicenseMarkdownFile => PathSafe.Combine(RuntimePath, "license.md");

    public string MsiFilePath
    {
        get
        {
            // Exactly one x64 MSI must exist below RuntimePath, or Single throws. The x86 one may
            // be absent; its expected path is then derived from the x64 name, for example
            // setup_x64.msi becomes setup_x86.msi.
            var x64Msi = Directory.EnumerateFiles(RuntimePath, "*_x64.msi", SearchOption.AllDirectories).Single();
            var x86Msi = Directory.EnumerateFiles(RuntimePath, "*_x86.msi", SearchOption.AllDirectories).FirstOrDefault();
            if (x86Msi == null)
                x86Msi = x64Msi.Replace("_x64.msi", "_x86.msi");

            var msiFile = Environment.Is64BitOperatingSystem ? x64Msi : x86Msi;
            // A 64-bit OS gets the x64 path with no existence check; on 32-bit, an x86 file that
            // already exists is returned as is.
            if (Environment.Is64BitOperatingSystem || File.Exists(msiFile))
                return msiFile;

            // The delta is expected beside the derived x86 path, for example setup_x86.msi.delta.
            var deltaFile = x86Msi + ".delta";
            UnpackDelta(deltaFile, x64Msi, x86Msi);
            return x86Msi;
        }
    }

    private void UnpackDelta(string deltaFile, string sourceFile, string targetFile)
    {
        var octodiffProcess = new Process();
        octodiffProcess.StartInfo.FileName = PathSafe.Combine(RuntimePath, "Octodiff.exe");
        octodiffProcess.StartInfo.Arguments = $"patch \"{sourceFile}\" \"{deltaFile}\" \"{targetFile}\"";
        octodiffProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
        octodiffProcess.Start();
        octodiffProcess.WaitForExit();

        // ExitCode is read only after WaitForExit, since it is available only once the process has
        // ended; any non-zero code becomes an exception.
        if (octodiffProcess.ExitCode != 0)
            throw new Exception("Could not extract the x86 MSI file!");
    }
}
