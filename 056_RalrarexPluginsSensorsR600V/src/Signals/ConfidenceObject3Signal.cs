/*
 * Wraps a numeric signal as the confidence signal titled Object3, built with a percentage unit and
 * a fixed-decimal number format.
 */
using Ralrarex.Common.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.R600V.Signals;

public class ConfidenceObject3Signal : NumericSignalDecoratorBase, IConfidenceSignal
{
	public ConfidenceObject3Signal( NumericSignal numericSignal ) : base( numericSignal )
	{
	}
	/// <summary>
	/// The Object1 and Object2 builders differ from this one only in their id and title, so the id
	/// string is what tells the three apart.
	/// </summary>
	public static IDeviceSignalBuilder GetBuilder() => new NumericSignalBuilder<ConfidenceObject3Signal>().WithId("Obj_Dist_Msg_Cfg3")
																		 .WithNumberFormat(NumberFormat.FixedDecimal)
																		 .WithUnit(Unit.Percentage)
																		 .WithTitle("Object3");
}
