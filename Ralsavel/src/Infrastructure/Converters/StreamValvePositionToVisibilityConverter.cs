/*
 * Turns a stream valve position into a WPF Visibility for an element tied to the position named by
 * the converter parameter, after upper-casing both sides. The parameter "OFF" reverses the test:
 * the element shows for any value other than "1" to "16" or "UNKNOWN". Null inputs give Hidden.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Ralsavel.Infrastructure.Converters
{
	public class StreamValvePositionToVisibilityConverter : IValueConverter
	{
		#region IValueConverter Members

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (value == null) return Visibility.Hidden;

			if (parameter == null) return Visibility.Hidden;

			string valuePosition = value.ToString().ToUpper();
			string parameterPosition = parameter.ToString().ToUpper();

			// For example, with parameter "off" a value of "17" gives Visible and a value of "16"
			// gives Hidden.
			if (parameterPosition == "OFF")
			{
				switch (valuePosition)
				{
				case "1":
				case "2":
				case "3":
				case "4":
				case "5":
				case "6":
				case "7":
				case "8":
				case "9":
				case "10":
				case "11":
				case "12":
				case "13":
				case "14":
				case "15":
				case "16":
				case "UNKNOWN":
					return Visibility.Hidden;
				default:
					return Visibility.Visible;
				}
			}
			else
			{
				if (valuePosition.ToUpper() == parameterPosition.ToUpper())
					return Visibility.Visible;
				else
					return Visibility.Hidden;
			}
		}

		public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new System.NotSupportedException();
		}

		#endregion
	}
}
