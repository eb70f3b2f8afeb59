/*
 * Three WPF value converters for bool bindings. VisibleConverter makes an element visible only for
 * true, CollapsedConverter collapses it only for true, and NotBoolConverter inverts the value.
 * Only a boxed true counts as true, so null or any non-bool input behaves like false.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace EVVOZO.Commander.Core
{
    public class VisibleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
            CultureInfo culture)
        {
            if (value is bool && (bool)value)
                return Visibility.Visible;
            return Visibility.Collapsed;
        }

        public Object ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            // Reports true only when the target value is exactly Visibility.Visible; Hidden and
            // Collapsed both give false.
            return value.Equals(Visibility.Visible);
        }
    }

    public class CollapsedConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
            CultureInfo culture)
        {
            if (value is bool && (bool)value)
                return Visibility.Collapsed;
            return Visibility.Visible;
        }

        public Object ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            return value.Equals(Visibility.Collapsed);
        }
    }

    public class NotBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
            CultureInfo culture)
        {
            // The same test runs in both directions, so a non-bool input yields true either way.
            return !(value is bool && (bool)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            CultureInfo culture)
        {
            return !(value is bool && (bool)value);
        }
    }
}
