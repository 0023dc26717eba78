using System;
using System.Windows.Data;
using System.Windows.Controls;

namespace ValdeFen
{
    public class RadioButtonConverter : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// Compares the string forms, so an enum value matches a ConverterParameter written as its
        /// name. A null value or parameter throws.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Check if the Current value = RadioButton associated value. if so, return true. Otherwise false.
            return value.ToString() == parameter.ToString();
        }

        /// <summary>
        /// Only a checked button gives back its parameter string. An unchecked one leaves the source
        /// as it is. A value that is not a bool makes the cast throw.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // To know if the RadioButton is checked, just return if its checked or not
            if ((bool)value == false)
                return Binding.DoNothing;
            else
                return parameter.ToString();
        }
    }
}
