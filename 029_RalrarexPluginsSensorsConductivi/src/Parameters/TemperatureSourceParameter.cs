/*
 * Declares the temperature source setting as a long device parameter decorator, together with the
 * builder that describes how it maps to the device.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters;

public class TemperatureSourceParameter : LongParameterDecoratorBase, ITemperatureSourceParameter
{
	public TemperatureSourceParameter(LongParameter parameter) : base(parameter)
	{
	}

	/// <summary>
	/// Member order matches the raw values assigned in GetBuilder.
	/// </summary>
	public enum States
	{
		Internal,
		External,
		Fixed
	}

	public static IDeviceParameterBuilder GetBuilder()
	{
		// Binds sub-index 1 of V_Input_Advanced and maps raw 0, 1 and 2 to Internal, External and
		// Fixed; a stored 2, for example, reads as Fixed.
		return new LongParameterBuilder<TemperatureSourceParameter>()
			.WithVariableId("V_Input_Advanced").WithSubIndex(1)
			.WithTitle("Temperature source")
			.WithState(0, States.Internal)
			.WithState(1, States.External)
			.WithState(2, States.Fixed);
	}
}
