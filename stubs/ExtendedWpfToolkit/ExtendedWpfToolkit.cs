// Stand-in for the Extended WPF Toolkit 1.x (WPFToolkit.Extended.dll, namespace
// Microsoft.Windows.Controls), which no package registry serves. It holds only the members the
// program calls: MessageBox.Show, and ButtonSpinner with its Spin event.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Microsoft.Windows.Controls
{
    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            return System.Windows.MessageBox.Show(messageText, caption, button, icon);
        }
    }

    public enum SpinDirection { Increase, Decrease }

    public class SpinEventArgs : RoutedEventArgs
    {
        public SpinDirection Direction { get; private set; }

        public SpinEventArgs(SpinDirection direction) { Direction = direction; }
    }

    /// <summary>
    /// A content control with an up and a down button beside its content. It holds no value of its
    /// own: each click raises Spin with the direction, and the handler changes Content.
    /// </summary>
    public class ButtonSpinner : ContentControl
    {
        public event System.EventHandler<SpinEventArgs> Spin;

        public ButtonSpinner()
        {
            RepeatButton up = new RepeatButton { Content = "▲", FontSize = 7, Padding = new Thickness(2, 0, 2, 0) };
            RepeatButton down = new RepeatButton { Content = "▼", FontSize = 7, Padding = new Thickness(2, 0, 2, 0) };
            up.Click += (s, e) => OnSpin(new SpinEventArgs(SpinDirection.Increase));
            down.Click += (s, e) => OnSpin(new SpinEventArgs(SpinDirection.Decrease));

            FrameworkElementFactory border = new FrameworkElementFactory(typeof(Border));
            border.SetValue(Border.BackgroundProperty, new TemplateBindingExtension(BackgroundProperty));
            border.SetValue(Border.BorderBrushProperty, new TemplateBindingExtension(BorderBrushProperty));
            border.SetValue(Border.BorderThicknessProperty, new TemplateBindingExtension(BorderThicknessProperty));
            FrameworkElementFactory root = new FrameworkElementFactory(typeof(DockPanel));
            border.AppendChild(root);
            FrameworkElementFactory buttons = new FrameworkElementFactory(typeof(ContentPresenter));
            buttons.SetValue(DockPanel.DockProperty, Dock.Right);
            buttons.SetValue(ContentPresenter.ContentProperty, new StackPanel { Children = { up, down } });
            FrameworkElementFactory content = new FrameworkElementFactory(typeof(ContentPresenter));
            content.SetValue(VerticalAlignmentProperty, VerticalAlignment.Center);
            content.SetValue(MarginProperty, new Thickness(4, 0, 4, 0));
            root.AppendChild(buttons);
            root.AppendChild(content);
            Template = new ControlTemplate(typeof(ButtonSpinner)) { VisualTree = border };
        }

        protected virtual void OnSpin(SpinEventArgs e)
        {
            Spin?.Invoke(this, e);
        }
    }
}
