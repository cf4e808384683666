using System;
using System.Diagnostics;

namespace taldario.PDFCreator.Setup.GUI.Commands
{
    /// <summary>
    /// Opens the URL given as parameter in the default browser.
    /// </summary>
    public class UrlOpenCommand : IUrlOpenCommand
    {
        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object parameter) => parameter is string;

        public void Execute(object parameter) => Open((string)parameter);

        /// <summary>
        /// Opens a URL, file or program the way the Windows shell does.
        /// </summary>
        public static void Open(string target)
        {
            Process.Start(new ProcessStartInfo(target) { UseShellExecute = true })?.Dispose();
        }
    }
}
