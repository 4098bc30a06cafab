/*
 * Describes the upper end of the pressure range as a long parameter, using the same unit and
 * decimals providers as the switch points.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using PressureUnitParameter = Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN.Parameters.PressureUnitParameter;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.CPX.Parameters;

public class UpperPressureRangeParameter : LongParameterDecoratorBase
{
	public UpperPressureRangeParameter(LongParameter parameter)
		: base(parameter)
	{ }

	/// <summary>
	/// Unlike the switch-point pressures, this builder names no limiter-providing parameter, so the
	/// value gets no range limit from one.
	/// </summary>
	public static IDeviceParameterBuilder GetBuilder()
	{
		return new LongParameterBuilder<UpperPressureRangeParameter>()
		.WithVariableId("Upper pressure range")
		.WithTitle("Upper pressure range")
		.WithUnitProvidingParameter<PressureUnitParameter>()
		.WithFactorProvidingParameter<NumberOfDecimalsParameter>()
		.WithNumberFormat(Common.Utils.NumberFormat.DynamicDecimal);
	}
}
