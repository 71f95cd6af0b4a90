/*
 * Chooses a day cell's brush from two bound DateTime values, the day and the shown month. Only the
 * Month numbers are compared. Sundays are red inside the shown month and light pink outside it,
 * and other outside days are light gray. Anything else, including a failed cast or a short values
 * array, is black.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
using log4net;

namespace App
{
    public sealed class CalendarDayBrushConverter : IMultiValueConverter {
        private static readonly ILog Log = LogManager.GetLogger(ResourceStrings.rd(2130862396));

        #region IMultiValueConverter Members

        object IMultiValueConverter.Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            try {
                var day = (DateTime)values[0];
                var currentMonth = (DateTime)values[1];

                // Example: a Sunday in March while March is shown returns red. The same Sunday
                // with April shown returns light pink.
                if (day.DayOfWeek == DayOfWeek.Sunday && day.Month == currentMonth.Month) {
                    return Brushes.Red;
                }
                
                if (day.DayOfWeek == DayOfWeek.Sunday && day.Month != currentMonth.Month) {
                    return Brushes.LightPink;
                }

                if (day.Month != currentMonth.Month) {
                    return Brushes.LightGray;
                }
            }
            catch (Exception ex) {
                Log.Error("Exception on CalendarDayBrushConverter.Convert", ex);
            }
            return Brushes.Black;
        }

        /// <summary>
        /// Binding back is not supported; null is returned.
        /// </summary>
        object[] IMultiValueConverter.ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
            return null;
        }
        #endregion
    }
}
