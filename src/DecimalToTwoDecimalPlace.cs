using System;
using System.Windows.Data;
using System.Windows;

namespace CommonLibrary
{
	/// This converter formats a decimal to two decimal place. The decimal can be null.
    public class DecimalToTwoDecimalPlace : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null converts to 0. The separators come from the current thread culture, not the
            // culture argument: under en-US, 1234.567 gives "1,234.57".
            return System.Convert.ToDecimal(value).ToString("N2") ;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException("The method or operation is not implemented.");
        }
    }
}
