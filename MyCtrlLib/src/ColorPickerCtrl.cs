/*
 * Builds a fixed palette of colour buttons in a six-column grid inside a white, grey-bordered box.
 * Each button's click assigns its colour to SelectedColor. The setter updates the field, mirrors
 * the colour's text into Tag and raises the bubbling routed event.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace MyCtrlLib
{
    /// <summary>
    /// A grid of colour swatches. A click selects the swatch's colour and raises
    /// SelectedColorChanged, also when it is the colour picked last; Tag then holds the colour's
    /// text (#AARRGGBB).
    /// </summary>
    public class ColorPickerCtrl : ContentControl
    {
        /// <summary>
        /// There are 24 colours, so the six-column grid shows four rows, filled row by row in this
        /// order.
        /// </summary>
        private static readonly Color[] Swatches =
        {
            Colors.Black, Colors.DimGray, Colors.Gray, Colors.Silver, Colors.White, Colors.Red,
            Colors.OrangeRed, Colors.Orange, Colors.Gold, Colors.Yellow, Colors.YellowGreen, Colors.Lime,
            Colors.Green, Colors.Teal, Colors.Cyan, Colors.DeepSkyBlue, Colors.Blue, Colors.Navy,
            Colors.BlueViolet, Colors.Purple, Colors.Magenta, Colors.HotPink, Colors.Brown, Colors.SaddleBrown,
        };

        /// <summary>
        /// Bubble routing lets handlers on ancestor elements receive the change as well.
        /// </summary>
        public static readonly RoutedEvent SelectedColorChangedEvent = EventManager.RegisterRoutedEvent(
            "SelectedColorChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<Color>), typeof(ColorPickerCtrl));

        public event RoutedPropertyChangedEventHandler<Color> SelectedColorChanged
        {
            add { AddHandler(SelectedColorChangedEvent, value); }
            remove { RemoveHandler(SelectedColorChangedEvent, value); }
        }

        private Color selectedColor = Colors.Black;

        public Color SelectedColor
        {
            get { return selectedColor; }
            set
            {
                // The previous colour is captured before the assignment so the event args carry
                // both values; nothing compares them, so equal colours still raise.
                Color old = selectedColor;
                selectedColor = value;
                // Color.ToString gives #AARRGGBB text, e.g. Colors.Red yields "#FFFF0000".
                Tag = value.ToString();
                RaiseEvent(new RoutedPropertyChangedEventArgs<Color>(old, value, SelectedColorChangedEvent));
            }
        }

        public ColorPickerCtrl()
        {
            UniformGrid grid = new UniformGrid { Columns = 6 };
            foreach (Color c in Swatches)
            {
                Button b = new Button { Width = 24, Height = 24, Margin = new Thickness(1), Background = new SolidColorBrush(c), Tag = c };
                // The sender is the clicked button, and its Tag holds its boxed Color, which the
                // cast unboxes.
                b.Click += (s, e) => SelectedColor = (Color)((Button)s).Tag;
                grid.Children.Add(b);
            }
            Content = new Border { Background = Brushes.White, BorderBrush = Brushes.Gray, BorderThickness = new Thickness(1), Padding = new Thickness(2), Child = grid };
            // Tag is set directly so it reads "#FF000000" from the start without raising
            // SelectedColorChanged.
            Tag = selectedColor.ToString();
        }
    }
}
