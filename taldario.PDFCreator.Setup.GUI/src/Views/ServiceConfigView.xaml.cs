/*
 * Code-behind that only loads the XAML layout of the service configuration view.
 */
namespace taldario.PDFCreator.Setup.GUI.Views
{
    public partial class ServiceConfigView
    {
        public ServiceConfigView()
        {
            InitializeComponent();
        }
    }
}
