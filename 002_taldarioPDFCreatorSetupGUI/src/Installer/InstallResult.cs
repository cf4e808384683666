using System;
using taldario.PDFCreator.Setup.Shared;

namespace taldario.PDFCreator.Setup.GUI.Installer
{
    public class InstallResult
    {
        public int ExitCode { get; set; }
        public ExitReason ExitReason { get; set; }
        public ExitStatus ExitStatus { get; set; }
    }

    public class ProgressEventArgs : EventArgs
    {
        public ProgressEventArgs(int current, int total)
        {
            Current = current;
            Total = total;
        }

        public int Current { get; }
        public int Total { get; }
    }
}
