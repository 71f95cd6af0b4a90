/*
 * Converts a current-culture shortest day name to the first three letters of its full name, e.g.
 * en-US "Mo" to "Mon"; unmatched values pass through, and ConvertBack returns its input.
 */
namespace App
{
    using System;
    using System.Globalization;
    using System.Windows.Data;
    using log4net;

    public sealed class DayNameShortConverter : IValueConverter
    {
        private static readonly ILog Log = LogManager.GetLogger(ResourceStrings.Get(2130862361));

        object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                string[] shortestDayNames = DateTimeFormatInfo.CurrentInfo.ShortestDayNames;
                string[] dayNames = DateTimeFormatInfo.CurrentInfo.DayNames;
                for (int i = 0; i < shortestDayNames.Length; i++)
                {
                    // Both arrays share weekday order, so index i links them. A null value or a
                    // full name under three letters throws, gets logged, and the input is
                    // returned.
                    if (shortestDayNames[i] == value.ToString())
                    {
                        return dayNames[i].Substring(0, 3);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error(ResourceStrings.Get(2130862380), ex);
            }
            return value;
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
