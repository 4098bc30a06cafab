/*
 * Wraps a numeric signal as the confidence signal titled Object1, built with a percentage unit and
 * a fixed-decimal number format.
 */
using Ralrarex.Common.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.R600V.Signals;

public class ConfidenceObject1Signal : NumericSignalDecoratorBase, IConfidenceSignal
{
	public ConfidenceObject1Signal( NumericSignal numericSignal ) : base( numericSignal )
	{
	}
	/// <summary>
	/// The Object2 and Object3 builders differ from this one only in their id and title, so the id
	/// string is what tells the three apart.
	/// </summary>
	public static IDeviceSignalBuilder GetBuilder() => new NumericSignalBuilder<ConfidenceObject1Signal>().WithId("Obj_Dist_Msg_Cfg1")
																		 .WithNumberFormat(NumberFormat.FixedDecimal)
																		 .WithUnit(Unit.Percentage)
																		 .WithTitle("Object1");
}
