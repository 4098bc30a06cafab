/*
 * Describes the high pressure of switch point 2 as a long-valued device parameter. The unit,
 * decimals and range-limit parameters are named as its providers.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using PressureUnitParameter = Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN.Parameters.PressureUnitParameter;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.CPX.Parameters;

public class SP2HighPressureParameter : LongParameterDecoratorBase
{
	public SP2HighPressureParameter(LongParameter parameter)
		: base(parameter)
	{ }

	/// <summary>
	/// PressureUnitParameter comes from the PBSN namespace through the alias, as for the other CPX
	/// pressure parameters here; DynamicDecimal is the number format.
	/// </summary>
	public static IDeviceParameterBuilder GetBuilder()
	{
		return new LongParameterBuilder<SP2HighPressureParameter>()
		.WithVariableId("High switch point 2")
		.WithTitle("High pressure SP2")
		.WithUnitProvidingParameter<PressureUnitParameter>()
		.WithFactorProvidingParameter<NumberOfDecimalsParameter>()
		.WithLimiterProvidingParameter<CalculatedPressureRangeLimitParameter>()
		.WithNumberFormat(Common.Utils.NumberFormat.DynamicDecimal);
	}
}
