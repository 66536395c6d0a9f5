/*
 * Turns a loop valve position into a WPF Visibility by matching the enum's name against the
 * converter parameter. A match gives Visible. A null value, a null parameter or a value of any
 * other type gives Hidden. Converting back throws NotSupportedException.
 */
using System;
using System.Windows;
using System.Windows.Data;
using static Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7032D.Instrument7032D;

namespace Ralsavel.Infrastructure.Converters
{
	public class LoopValvePositionToVisibilityConverter : IValueConverter
	{
		#region IValueConverter Members

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			LoopValvePositions valvePosition;

			if (value == null) return Visibility.Hidden;
			if (parameter == null) return Visibility.Hidden;

            switch (value)
			{
                case LoopValvePositions loopValvePositions:
                    valvePosition = loopValvePositions;
                    break;
                default:
					return Visibility.Hidden;
			}
            
            string parameterPosition = parameter.ToString();
			
			// The comparison is ordinal and case-sensitive on the enum member name, so a parameter
			// of "inject" does not match INJECT.
			if (valvePosition.ToString() == parameterPosition)
				return Visibility.Visible;
			
				return Visibility.Hidden;
			
		}

		public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new System.NotSupportedException();
		}

		#endregion
	}
}
