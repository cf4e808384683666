using System.Windows;
using taldario.PDFCreator.Setup.GUI.ViewModels;

namespace taldario.PDFCreator.Setup.GUI.Views
{
    public partial class StartView
    {
        public StartView()
        {
            InitializeComponent();
        }

        private async void StartView_OnLoaded(object sender, RoutedEventArgs e)
        {
            if (DataContext is IStartViewModel viewModel)
                await viewModel.StartView_OnLoaded();
        }
    }
}
