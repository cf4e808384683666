/*
 * Code-behind that only loads the XAML layout of the offline activation view.
 */
namespace taldario.PDFCreator.Setup.GUI.Views
{
    public partial class OfflineActivationView
    {
        public OfflineActivationView()
        {
            InitializeComponent();
        }
    }
}
