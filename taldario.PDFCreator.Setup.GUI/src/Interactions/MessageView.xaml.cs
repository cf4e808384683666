/*
 * Code-behind for the message overlay. The view model is set as data context before the markup is
 * loaded. Once the button control has loaded, the button with Uid LeftButton is found in its
 * content and given both logical and keyboard focus.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using taldario.PDFCreator.Setup.GUI.Views.UserControls;

namespace taldario.PDFCreator.Setup.GUI.Interactions
{
    /// <summary>
    /// Interaction logic for MessageView.xaml
    /// </summary>
    public partial class MessageView : UserControl
    {
        public MessageView(MessageViewModel messageViewModel)
        {
            DataContext = messageViewModel;
            InitializeComponent();
        }

        /// <summary>
        /// Depth-first search of the visual tree below parent. It returns the first UIElement whose
        /// Uid matches, or null when nothing matches or parent has no children. A child that is not
        /// a UIElement is skipped together with everything below it.
        /// </summary>
        UIElement FindUid(DependencyObject parent, string uid)
        {
            int count = VisualTreeHelper.GetChildrenCount(parent);
            if (count == 0)
                return null;

            for (int i = 0; i < count; i++)
            {
                UIElement el = VisualTreeHelper.GetChild(parent, i) as UIElement;
                if (el != null)
                {
                    if (el.Uid == uid)
                        return el;
                    el = FindUid(el, uid);
                    if (el != null)
                        return el;
                }
            }
            return null;
        }

        private void ButtonControl_OnLoaded(object sender, RoutedEventArgs e)
        {
            var leftButton = FindUid(ButtonControl.ControlContent, "LeftButton");
            FocusManager.SetFocusedElement( this, leftButton);

            Keyboard.Focus(leftButton);
        }
    }
}
