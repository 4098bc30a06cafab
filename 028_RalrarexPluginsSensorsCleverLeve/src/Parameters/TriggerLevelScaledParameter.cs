/*
 * Declares a calculated float trigger level derived from the raw TriggerLevelParameter and shown
 * with one decimal within limits 0 to 100. GetBuilder sets this up, and GetDependentParameter
 * returns that same source parameter as the long parameter this one depends on.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

public class TriggerLevelScaledParameter : CalculatedRangeParameterBase, ITriggerLevelScaledParameter
	{
		public TriggerLevelScaledParameter(CalculatedFloatParameter parameter)
			: base(parameter)
		{
		}

	public override ILongParameter GetDependentParameter() => GetSourceParameter<TriggerLevelParameter>(); 

	public static IDeviceParameterBuilder GetBuilder() =>
		new CalculatedFloatParameterBuilder<TriggerLevelScaledParameter>()
			.WithTitle(
				"Trigger level")
			.WithSourceParameter<TriggerLevelParameter>()
			.WithUnit(Unit.IndividualValue)
			.WithMinLimit(0)
			.WithMaxLimit(100)
			.WithNumberFormat(NumberFormat.OneDecimal)
			;
}
