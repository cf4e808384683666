/*
 * Code-behind for CheckRunningAppsView that only loads its XAML content.
 */
namespace taldario.PDFCreator.Setup.GUI.Views
{
    public partial class CheckRunningAppsView
    {
        public CheckRunningAppsView()
        {
            InitializeComponent();
        }
    }
}
