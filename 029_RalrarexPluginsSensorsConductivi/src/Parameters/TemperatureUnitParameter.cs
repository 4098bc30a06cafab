/*
 * Declares the temperature unit setting as a long parameter decorator with a titled builder.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters;

public class TemperatureUnitParameter : LongParameterDecoratorBase, ITemperatureUnitParameter
{
	public TemperatureUnitParameter(LongParameter parameter) : base(parameter)
	{
	}    

	public static IDeviceParameterBuilder GetBuilder()
	{
		// Uses V_Temp_Unit sub-index 1 like TemperatureUnitDescriptorParameter, but its states
		// hold plain Unit values with no scale exponent: raw 13 maps to Celsius, 14 to Fahrenheit.
		return new LongParameterBuilder<TemperatureUnitParameter>()
			.WithVariableId("V_Temp_Unit").WithSubIndex(1)
			.WithTitle("Temperature unit")
			.WithState(13, Unit.Celsius)
			.WithState(14, Unit.Fahrenheit)
			;
	}
}
