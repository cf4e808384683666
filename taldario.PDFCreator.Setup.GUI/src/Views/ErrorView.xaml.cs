/*
 * Code-behind for ErrorView; once LogButton has loaded, it becomes this view's focused element and
 * receives keyboard focus.
 */
using System.Windows;
using System.Windows.Input;

namespace taldario.PDFCreator.Setup.GUI.Views
{
    public partial class ErrorView
    {
        public ErrorView()
        {
            InitializeComponent();
        }

        private void LogButton_OnLoaded(object sender, RoutedEventArgs e)
        {
            FocusManager.SetFocusedElement(this, LogButton);
            Keyboard.Focus(LogButton);
        }
    }
}
