/*
 * WPF value converter that maps an SRDO state to a brush: dark gray for inactive, green for active
 * and red for error.
 */
using System;
using System.Globalization;
using System.Windows.Media;
using Ralrarex.Common.Devices.CanOpen.Safety;
using Ralrarex.Visuals.Converters;

namespace Ralrarex.Plugins.AddOns.Connectivity.Resources
{
	public class SrdoStateToBrushConverter : ValueConverterBase
	{
		public static Brush Inactive { get; } = Brushes.DarkGray;
		public static Brush Active { get; } = Brushes.Green;
		public static Brush Error { get; } = Brushes.Red;

		public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Any other enum value, a null value or a value that is not an SrdoState gets
			// Brushes.DeepPink.
			return value is SrdoState state ? state switch
			{
				SrdoState.Inactive => Inactive,
				SrdoState.Active => Active,
				SrdoState.Error => Error,
				_ => Brushes.DeepPink
			} : Brushes.DeepPink;
		}
	}
}
