using System;
using System.Windows.Data;
using System.Windows;

namespace CommonLibrary
{
	/// This converter formats a decimal to US currency. The decimal can be null.
    public class DecimalToUSAConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null converts to 0. The symbol and separators come from the current thread culture,
            // not the culture argument: under en-US, 1234.5 gives "$1,234.50".
            return System.Convert.ToDecimal(value).ToString("C2") ;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException("The method or operation is not implemented.");
        }
    }
}
