// Plain stand-ins for what the setup's host provides on Windows: the Windows Installer engine,
// the install-check senders and the directory object picker.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using taldario.PDFCreator.Setup.GUI.Helper;
using taldario.PDFCreator.Setup.Shared.Helper;

namespace SetupHost
{
    /// <summary>
    /// Stand-in for the Windows Installer engine: reports one action and one progress step for each
    /// requested feature, writes its log and returns 0. It installs nothing.
    /// </summary>
    public class WindowsInstallerStandIn : IWixSharpSetup
    {
        private readonly IRuntimeFileLocationProvider _fileLocationProvider;

        public WindowsInstallerStandIn(IRuntimeFileLocationProvider fileLocationProvider)
        {
            _fileLocationProvider = fileLocationProvider;
        }

        public bool IsCurrentlyInstalled { get; set; }
        public string CurrentActionName { get; private set; } = "";
        public int ProgressCurrentPosition { get; private set; }
        public int ProgressTotal { get; private set; }
        public string ProductVersion => Assembly.GetEntryAssembly()?.GetName().Version?.ToString() ?? "0.0.0.0";
        public string LogFile { get; } = Path.Combine(Path.GetTempPath(), $"PDFCreatorSetup_msi_{Guid.NewGuid():N}.log");
        public int MsiErrorCode { get; private set; }

        public event EventHandler ActionStarted;
        public event EventHandler ProgressChanged;
        public event EventHandler SetupComplete;

        public void InitSetup()
        {
        }

        public void StartInstall(string msiParams)
        {
            var addLocal = msiParams.Split(' ').FirstOrDefault(p => p.StartsWith("ADDLOCAL="))?.Substring(9).Trim('"') ?? "";
            var features = addLocal.Split(',', StringSplitOptions.RemoveEmptyEntries);
            File.WriteAllText(LogFile, $"Package: {_fileLocationProvider.MsiFilePath}{Environment.NewLine}Properties: {msiParams}{Environment.NewLine}");
            ProgressTotal = features.Length;
            foreach (var feature in features)
            {
                CurrentActionName = "Installing " + feature;
                ActionStarted?.Invoke(this, EventArgs.Empty);
                File.AppendAllText(LogFile, CurrentActionName + Environment.NewLine);
                ProgressCurrentPosition++;
                ProgressChanged?.Invoke(this, EventArgs.Empty);
            }

            MsiErrorCode = 0;
            SetupComplete?.Invoke(this, EventArgs.Empty);
        }
    }
}
