/*
 * Wraps a numeric signal as a confidence signal for the canopy, and provides a builder that gives
 * it its id, title, percentage unit and fixed-decimal number format.
 */
using Ralrarex.Common.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.R600V.Signals;

public class CanopyConfidenceSignal : NumericSignalDecoratorBase, IConfidenceSignal
{
	public CanopyConfidenceSignal( NumericSignal numericSignal ) : base( numericSignal )
	{
	}
	/// <summary>
	/// Each call returns a new builder, so no settings are shared between signals built from it.
	/// </summary>
	public static IDeviceSignalBuilder GetBuilder() => new NumericSignalBuilder<CanopyConfidenceSignal>().WithId("Canopy_Confidence")
																		 .WithNumberFormat(NumberFormat.FixedDecimal)
																		 .WithUnit(Unit.Percentage)
																		 .WithTitle("Canopy");
}
