using System;
using System.Windows.Data;
using log4net;
namespace App {
	/// <summary>
	/// A multi-binding converter that compares the months of two DateTime values, ignoring the
	/// year. When the months match, it returns the cached month summary for the first date's day;
	/// for example, the 14th gives index 13. A month mismatch, a failed cast or a bad index is
	/// logged where it throws and yields null.
	/// </summary>
	public sealed class SameMonthDayConverter : IMultiValueConverter {
		private static readonly ILog _logger = LogManager.GetLogger(ResourceStrings.Reference(2130862414));
		object IMultiValueConverter.Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			try {
				DateTime month1Date = ((DateTime)values[0]);
				DateTime Month2Date = ((DateTime)values[1]);
				if (month1Date.Month == Month2Date.Month) {
					return (MonthViewCache.GetInstance().MonthSummaries[month1Date.Day - 1]);
				}
			} catch (Exception exp) {
				SameMonthDayConverter._logger.Error(ResourceStrings.Reference(2130862380), exp);
			}
			return null;
		}
		object[] IMultiValueConverter.ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
			return null;
		}
	}
}
