#region "Information"
//
// FILE: LogEntriesConverter.cs.
//
// PURPOSE: For converting the logger date into WPF controls.
//
#endregion

using System;
using System.Text;
using System.Windows.Data;
using System.Windows.Media;
using log4net;

#region "Application"
namespace App
{
    #region "Class: StatusToBrushConverter"
    /// <summary>
    /// StatusToBrushConverter converts the logger data into WPF controls.
    /// </summary>
    public class StatusToBrushConverter : IValueConverter
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(StatusToBrushConverter));

        public StatusToBrushConverter() {  }

        /// <summary>
        /// Converts log entries
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns></returns>
        object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // Only entries whose text equals the fatal severity resource are red; every other
                // value, including null, is shown black.
                if (value.ToString() == GeneralResx.SeveritFatal)
                {
                    return Brushes.Red;
                }

            }
            catch (Exception ex)
            {
                // A failed comparison, such as on a null value, is logged and the entry falls back
                // to black instead of breaking the binding.
                logger.Error("Error in LogEntriesStatusToBrushConverter.", ex);
            }

            return Brushes.Black;
        }

        /// <summary>
        /// Converts log entries
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns></returns>
        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The conversion is one-way; nothing is written back to the source.
            return null;
        }
    }
    #endregion
}
#endregion
