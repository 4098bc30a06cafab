/*
 * Wraps a numeric signal as a distance signal for the canopy, and provides the builder that sets
 * its id, title, unit, number format and scaling factor.
 */
using Ralrarex.Common.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.R600V.Signals;

/// <summary>
/// Canopy distance in metres, shown to three decimal places.
/// </summary>
public class CanopyDistanceSignal : NumericSignalDecoratorBase, IDistanceSignal
{
	public CanopyDistanceSignal( NumericSignal numericSignal ) : base( numericSignal )
	{
	}
	/// <summary>
	/// Unlike the confidence builders in this folder, this one also sets a factor of 0.001. The
	/// gauge view model shows the scaled value carried by each signal event.
	/// </summary>
	public static IDeviceSignalBuilder GetBuilder() => new NumericSignalBuilder<CanopyDistanceSignal>().WithId( "Canopy_Distance" )
																		 .WithNumberFormat( NumberFormat.ThreeDecimal )
																		 .WithTitle( "Canopy" )
																		 .WithUnit( Unit.Meter )
																		 .WithFactor( 0.001 );
}
