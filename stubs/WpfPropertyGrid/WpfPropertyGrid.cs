// Stand-in for WpfPropertyGrid (namespace WpfPropertyGrid, the WPF property grid library the
// program's property proxies are written for), which no package registry serves. It holds the
// members the program names: PropertyValueEditor, ValueEditors.SliderPropertyValueEditor,
// NumberRangeAttribute, and the PropertyGrid that shows an object's browsable properties (each row
// a label and an editor: a slider where a SliderPropertyValueEditor and a NumberRange are given,
// else a text box converted through the property's TypeConverter).
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace WpfPropertyGrid
{
    /// <summary>Base class of the editors named in [Editor(editor, typeof(PropertyValueEditor))].</summary>
    public class PropertyValueEditor
    {
        public PropertyValueEditor() { }
    }

    /// <summary>Range and step of a number edited with a slider.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class NumberRangeAttribute : Attribute
    {
        public double Minimum { get; private set; }
        public double Maximum { get; private set; }
        public double Tick { get; private set; }
        public int Precision { get; private set; }

        public NumberRangeAttribute(double minimum, double maximum, double tick)
            : this(minimum, maximum, tick, 0) { }

        public NumberRangeAttribute(double minimum, double maximum, double tick, int precision)
        {
            Minimum = minimum;
            Maximum = maximum;
            Tick = tick;
            Precision = precision;
        }
    }

    /// <summary>
    /// Shows the browsable properties of SelectedObject, grouped by category, one row each.
    /// </summary>
    public class PropertyGrid : ContentControl
    {
        public static readonly DependencyProperty SelectedObjectProperty =
            DependencyProperty.Register("SelectedObject", typeof(object), typeof(PropertyGrid),
                new PropertyMetadata(null, (d, e) => ((PropertyGrid)d).Build()));

        public object SelectedObject
        {
            get { return GetValue(SelectedObjectProperty); }
            set { SetValue(SelectedObjectProperty, value); }
        }

        void Build()
        {
            object obj = SelectedObject;
            if (obj == null) { Content = null; return; }

            Grid grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            string category = null;
            foreach (PropertyDescriptor pd in TypeDescriptor.GetProperties(obj))
            {
                if (!pd.IsBrowsable || pd.PropertyType == null) continue;
                string displayName, cat;
                try { displayName = pd.DisplayName ?? pd.Name; cat = pd.Category; }
                catch (Exception) { displayName = pd.Name; cat = null; }
                if (cat != category)
                {
                    category = cat;
                    AddRow(grid, new TextBlock { Text = cat, FontWeight = FontWeights.Bold }, null);
                }
                FrameworkElement editor = MakeEditor(obj, pd);
                string description = null;
                try { description = pd.Description; } catch (Exception) { }
                AddRow(grid, new TextBlock { Text = displayName, ToolTip = description, Margin = new Thickness(2, 2, 6, 2) }, editor);
            }
            Content = new ScrollViewer { Content = grid, VerticalScrollBarVisibility = ScrollBarVisibility.Auto };
        }

        static void AddRow(Grid grid, FrameworkElement label, FrameworkElement editor)
        {
            int row = grid.RowDefinitions.Count;
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            Grid.SetRow(label, row);
            grid.Children.Add(label);
            if (editor == null) { Grid.SetColumnSpan(label, 2); return; }
            Grid.SetRow(editor, row);
            Grid.SetColumn(editor, 1);
            grid.Children.Add(editor);
        }

        static FrameworkElement MakeEditor(object obj, PropertyDescriptor pd)
        {
            Binding binding = new Binding(pd.Name) { Source = obj, Mode = pd.IsReadOnly ? BindingMode.OneWay : BindingMode.TwoWay };
            EditorAttribute ea = pd.Attributes[typeof(EditorAttribute)] as EditorAttribute;
            NumberRangeAttribute range = pd.Attributes[typeof(NumberRangeAttribute)] as NumberRangeAttribute;
            if (ea != null && range != null && ea.EditorTypeName.StartsWith(typeof(ValueEditors.SliderPropertyValueEditor).FullName))
            {
                Slider slider = new Slider { Minimum = range.Minimum, Maximum = range.Maximum, SmallChange = range.Tick, LargeChange = range.Tick * 10, TickFrequency = range.Tick, IsSnapToTickEnabled = true, Margin = new Thickness(2) };
                slider.SetBinding(Slider.ValueProperty, binding);
                return slider;
            }
            if (pd.PropertyType == typeof(bool))
            {
                CheckBox check = new CheckBox { Margin = new Thickness(2), IsEnabled = !pd.IsReadOnly };
                check.SetBinding(CheckBox.IsCheckedProperty, binding);
                return check;
            }
            // The TypeConverter of the property turns the text into its value (Rect "1,2,3,4",
            // Color "#FF000000", enum names, numbers, a Brush "#FFFFFF00", a FontFamily "Arial");
            // text it cannot convert is left unapplied.
            binding.UpdateSourceTrigger = UpdateSourceTrigger.LostFocus;
            binding.Converter = new DescriptorTextConverter(pd);
            TextBox box = new TextBox { IsReadOnly = pd.IsReadOnly, Margin = new Thickness(2) };
            box.SetBinding(TextBox.TextProperty, binding);
            return box;
        }

        sealed class DescriptorTextConverter : IValueConverter
        {
            readonly PropertyDescriptor pd;

            public DescriptorTextConverter(PropertyDescriptor pd) { this.pd = pd; }

            public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                return value == null ? "" : pd.Converter.ConvertToInvariantString(value);
            }

            public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                try { return pd.Converter.ConvertFromInvariantString((string)value); }
                catch (Exception) { return DependencyProperty.UnsetValue; }
            }
        }
    }
}

namespace WpfPropertyGrid.ValueEditors
{
    /// <summary>Edits a number with a slider over the property's NumberRange.</summary>
    public class SliderPropertyValueEditor : PropertyValueEditor
    {
    }
}
