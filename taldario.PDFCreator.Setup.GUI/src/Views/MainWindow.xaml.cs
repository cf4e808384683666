using System.ComponentModel;
using System.Windows;
using System.Windows.Interop;
using taldario.Banners.Helper;
using taldario.Obsidian.Trigger;
using taldario.PDFCreator.Setup.GUI.ViewModels;
using taldario.PDFCreator.Setup.GUI.Workflow;

namespace taldario.PDFCreator.Setup.GUI.Views
{
    /// <summary>
    /// Shows the current step, the close button and the overlays of the interaction request.
    /// </summary>
    public partial class MainWindow
    {
        private readonly MainWindowViewModel _viewModel;
        private bool _closingRequested;

        public MainWindow(MainWindowViewModel viewModel, IWindowHandleProvider windowHandleProvider)
        {
            _viewModel = viewModel;
            DataContext = viewModel;
            InitializeComponent();
            SourceInitialized += (_, _) => windowHandleProvider.WindowHandle = new WindowInteropHelper(this).Handle;
            if (viewModel.InteractionRequest is InteractionRequest interactionRequest)
                interactionRequest.OverlayChanged += view => Dispatcher.Invoke(() => ShowOverlay(view));
        }

        private void ShowOverlay(FrameworkElement view)
        {
            OverlayContent.Content = view;
            Overlay.Visibility = view == null ? Visibility.Collapsed : Visibility.Visible;
        }

        /// <summary>
        /// The view model runs the steps once the window is loaded, and closes it through
        /// ClosingRequest.
        /// </summary>
        public bool? ShowDialog(UserInput userInput)
        {
            _viewModel.ClosingRequest += (_, _) => Dispatcher.Invoke(() =>
            {
                _closingRequested = true;
                Close();
            });
            Loaded += async (_, _) => await _viewModel.Run(userInput);
            return ShowDialog();
        }

        /// <summary>
        /// Closing the window goes through the close button's command, which may ask first; without
        /// a close button it stays open.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (!_closingRequested)
            {
                e.Cancel = true;
                if (_viewModel.ShowCloseButton)
                    _viewModel.CloseWindowCommand.Execute(null);
            }

            base.OnClosing(e);
        }
    }
}
