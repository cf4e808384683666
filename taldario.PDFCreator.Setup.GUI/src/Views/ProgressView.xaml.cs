/*
 * Code-behind that only loads the XAML layout of the progress view.
 */
namespace taldario.PDFCreator.Setup.GUI.Views
{
    public partial class ProgressView
    {
        public ProgressView()
        {
            InitializeComponent();
        }
    }
}
