/*
 * Resolves the installer's runtime files from a development build tree instead of an installed
 * location. The constructor goes six directories up from the assembly directory to the solution
 * root. From there it takes the MSI matching the OS bitness, the printer helper under packages,
 * and the license markdown beside the MSI. Every path is fixed once, at construction.
 */
using taldario.PDFCreator.Setup.Shared.Helper;
using System;
using System.IO;
using System.Linq;
using System.Windows;
using SystemInterface.IO;

namespace taldario.PDFCreator.Setup.GUI;

public class DebugRuntimeFileLocationProvider : IRuntimeFileLocationProvider
{
    public DebugRuntimeFileLocationProvider(IAssemblyHelper assemblyHelper)
    {
        var solutionDir = Path.GetFullPath(PathSafe.Combine(assemblyHelper.GetAssemblyDirectory(), @"..\..\..\..\..\.."));

        var bootstrapPath = PathSafe.Combine(solutionDir, @"build\tmp\bootstrapper");
        var msiPathFilter = Environment.Is64BitOperatingSystem ? "*_x64.msi" : "*_x86.msi";
        try
        {
            // Single throws when no MSI matches, when several match, or when the folder is
            // missing. The catch shows the message and exits with code 1, so the later paths are
            // only set once exactly one MSI is found.
            MsiFilePath = Directory.EnumerateFiles(bootstrapPath, msiPathFilter, SearchOption.TopDirectoryOnly).Single();
        }
        catch
        {
            MessageBox.Show("Could not find MSI file in build dir: " + bootstrapPath + "\nPlease run the build script first!");
            Environment.Exit(1);
        }

        var packagesPath = PathSafe.Combine(solutionDir, "packages");
        PrinterHelperPath = PathSafe.Combine(packagesPath, @"PrinterHelper\lib\PrinterHelper.exe");
        LicenseMarkdownFile = PathSafe.Combine(bootstrapPath, @"license.md");
    }

    public string MsiFilePath { get; }

    public string LicenseMarkdownFile { get; }

    public string PrinterHelperPath { get; }
}
