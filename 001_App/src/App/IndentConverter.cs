/*
 * Turns an integer nesting level into a left margin of 15 units per level, so level 3 gives
 * Thickness(45, 0, 0, 0).
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace App
{
    internal sealed class IndentConverter : IValueConverter {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            // The value must be a boxed int, or the cast throws.
            return new Thickness((int)value * 15, 0, 0, 0);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            throw new NotSupportedException();
        }
        #endregion
    }
}
