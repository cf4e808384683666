/*
 * Event data carrying a Current and a Total progress value, both set once by the constructor.
 */
using System;

namespace taldario.PDFCreator.Setup.GUI.Installer
{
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
