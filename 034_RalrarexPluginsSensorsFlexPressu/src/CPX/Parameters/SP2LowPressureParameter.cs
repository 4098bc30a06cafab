/*
 * Describes the low pressure of switch point 2, a long parameter wrapped by this decorator. It is
 * built with the same providers as the other switch-point pressures.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using PressureUnitParameter = Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN.Parameters.PressureUnitParameter;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.CPX.Parameters;

public class SP2LowPressureParameter : LongParameterDecoratorBase
{
	public SP2LowPressureParameter(LongParameter parameter)
		: base(parameter)
	{ }

	/// <summary>
	/// The limiter comes from CalculatedPressureRangeLimitParameter, the same one the high point
	/// names, so both ends of switch point 2 share one limit source.
	/// </summary>
	public static IDeviceParameterBuilder GetBuilder()
	{
		return new LongParameterBuilder<SP2LowPressureParameter>()
		.WithVariableId("Low switch point 2")
		.WithTitle("Low pressure SP2")
		.WithUnitProvidingParameter<PressureUnitParameter>()
		.WithFactorProvidingParameter<NumberOfDecimalsParameter>()
		.WithLimiterProvidingParameter<CalculatedPressureRangeLimitParameter>()
		.WithNumberFormat(Common.Utils.NumberFormat.DynamicDecimal);
	}
}
