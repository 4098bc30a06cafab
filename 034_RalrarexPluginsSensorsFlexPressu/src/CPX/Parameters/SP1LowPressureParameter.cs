/*
 * Describes the low pressure of switch point 1 as a long-valued device parameter. Its builder ties
 * it to the unit, decimals and pressure-range-limit parameters.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using PressureUnitParameter = Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN.Parameters.PressureUnitParameter;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.CPX.Parameters;

public class SP1LowPressureParameter : LongParameterDecoratorBase
{
	public SP1LowPressureParameter(LongParameter parameter)
		: base(parameter)
	{ }

	/// <summary>
	/// Same chain as the SP2 pressure builders apart from id and title, so changing a provider here
	/// affects only switch point 1.
	/// </summary>
	public static IDeviceParameterBuilder GetBuilder()
	{
		return new LongParameterBuilder<SP1LowPressureParameter>()
		.WithVariableId("Low switch point 1")
		.WithTitle("Low pressure SP1")
		.WithUnitProvidingParameter<PressureUnitParameter>()
		.WithFactorProvidingParameter<NumberOfDecimalsParameter>()
		.WithLimiterProvidingParameter<CalculatedPressureRangeLimitParameter>()
		.WithNumberFormat(Common.Utils.NumberFormat.DynamicDecimal);
	}
}
