using System;
using System.Diagnostics;
using System.Windows.Input;

namespace taldario.PDFCreator.Setup.GUI.Commands
{
    public interface IUrlOpenCommand : ICommand
    {
    }

    /// <summary>Opens the URL given as parameter in the default browser.</summary>
    public class UrlOpenCommand : IUrlOpenCommand
    {
        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object parameter) => parameter is string;

        public void Execute(object parameter)
        {
            Process.Start(new ProcessStartInfo((string)parameter) { UseShellExecute = true })?.Dispose();
        }
    }
}
