/*
 * Code-behind for FinalView; once StartButton has loaded, it becomes this view's focused element
 * and receives keyboard focus.
 */
using System.Windows;
using System.Windows.Input;

namespace taldario.PDFCreator.Setup.GUI.Views
{
    public partial class FinalView
    {
        public FinalView()
        {
            InitializeComponent();
        }

        private void StartButton_OnLoaded(object sender, RoutedEventArgs e)
        {
            FocusManager.SetFocusedElement(this, StartButton);
            Keyboard.Focus(StartButton);
        }
    }
}
