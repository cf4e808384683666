/*
 * Shows the setup's main window modally and reports the exit reason that the window's view model
 * holds once the window closes.
 */
using taldario.Banners.Helper;
using taldario.PDFCreator.Setup.GUI.ViewModels;
using taldario.PDFCreator.Setup.GUI.Views;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared;

namespace taldario.PDFCreator.Setup.GUI
{
    public class MainWindowLauncher : IMainWindowLauncher
    {
        private readonly MainWindowViewModel _viewModel;
        private readonly IWindowHandleProvider _windowHandleProvider;

        public MainWindowLauncher(MainWindowViewModel viewModel, IWindowHandleProvider windowHandleProvider)
        {
            _viewModel = viewModel;
            _windowHandleProvider = windowHandleProvider;
        }

        public ExitReason LaunchMainWindow(UserInput userInput)
        {
            var window = new MainWindow(_viewModel, _windowHandleProvider);
            // ShowDialog blocks until the window closes. The exit reason is read only after that,
            // from the view model that outlives the window.
            window.ShowDialog(userInput);

            return _viewModel.ExitReason;
        }
    }
}
