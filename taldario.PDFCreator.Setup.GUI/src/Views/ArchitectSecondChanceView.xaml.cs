/*
 * Code-behind for ArchitectSecondChanceView; once InstallButton has loaded, it becomes the focused
 * element within this view and gets keyboard focus.
 */
using System.Windows;
using System.Windows.Input;

namespace taldario.PDFCreator.Setup.GUI.Views
{
    public partial class ArchitectSecondChanceView
    {
        public ArchitectSecondChanceView()
        {
            InitializeComponent();
        }

        private void InstallButton_OnLoaded(object sender, RoutedEventArgs e)
        {
            FocusManager.SetFocusedElement(this, InstallButton);
            Keyboard.Focus(InstallButton);
        }
    }
}
