using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace ValdeFen {
public class DoubleFormatConverter : IValueConverter {
	public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
		// value must be a boxed double. Math.Round rounds to even, so 2.5 gives 2 and 3.5 gives 4.
		// The result is a double.
		Double d = (Double)value;
		return Math.Round(d);
	}

	public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
		// One-way conversion only.
		return null;
	}
}

public class BooleanToVisibilityConverter : IValueConverter {
	public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
		System.Windows.Visibility b = Visibility.Visible;
		try {
			// Any value whose text is not "True" or "False" (case-insensitive), including null,
			// leaves Visible.
			Boolean v = Boolean.Parse(value.ToString());
			if (v) b = Visibility.Visible;
			else b = Visibility.Collapsed;
		} catch (Exception) {/* discard */}
		return b;
	}

	public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
		return value;
	}
}

public class CheckedToBooleanConverter : IValueConverter {
	public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
		Boolean b = false;
		try {
			// Unparsable or null input gives false.
			b = Boolean.Parse(value.ToString());
		} catch (Exception) {/* discard */}
		return b;
	}

	public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
		return value;
	}
}

public class BoolToOpacity1Converter : IValueConverter {
	public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
		Double op = 1.0;
		try {
			// A non-Boolean value leaves 1.0.
			op = ((Boolean)value) ? 1.0 : 0.3;
		} catch (Exception) {/* discard */}
		return op;
	}

	public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
		// Exactly 0.3 converts back to false.
		return ((Double)value) > 0.3 ? true : false;
	}
}

}
