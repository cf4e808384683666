using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace taldario.PDFCreator.Setup.GUI.Views.UserControls
{
    /// <summary>
    /// Shows ControlContent with a close button in its top right corner that runs the overlay's
    /// CancelCommand.
    /// </summary>
    public class OverlayCloseButtonControl : UserControl
    {
        public static readonly DependencyProperty ControlContentProperty = DependencyProperty.Register(nameof(ControlContent),
            typeof(FrameworkElement), typeof(OverlayCloseButtonControl), new PropertyMetadata(null));

        public OverlayCloseButtonControl()
        {
            var grid = new Grid();
            var content = new ContentPresenter();
            content.SetBinding(ContentPresenter.ContentProperty, new Binding(nameof(ControlContent)) { Source = this });
            var closeButton = new Button { Content = "x", HorizontalAlignment = HorizontalAlignment.Right, VerticalAlignment = VerticalAlignment.Top };
            closeButton.SetBinding(Button.CommandProperty, new Binding("CancelCommand"));
            grid.Children.Add(content);
            grid.Children.Add(closeButton);
            Content = grid;
        }

        public FrameworkElement ControlContent
        {
            get => (FrameworkElement)GetValue(ControlContentProperty);
            set => SetValue(ControlContentProperty, value);
        }
    }
}
