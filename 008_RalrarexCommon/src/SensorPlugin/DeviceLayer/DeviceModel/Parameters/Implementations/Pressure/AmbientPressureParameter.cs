/*
 * Wraps a float device parameter as the ambient pressure value and supplies a builder for it. The
 * builder gives its variable id, title, sub-index 1, the Pascal unit and a 2000 ms update
 * interval.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Pressure;

public class AmbientPressureParameter : FloatParameterDecoratorBase, IAmbientPressureParameter
{
	public AmbientPressureParameter(FloatParameter parameter)
		: base(parameter)
	{
	}

	public static IDeviceParameterBuilder GetBuilder()
	{
		return new FloatParameterBuilder<AmbientPressureParameter>
		{
			Id = "V_AmbientPressure",
			Title = "Ambient pressure",
			SubIndex = 1,
			UpdateIntervalMs = 2000uL,
			Unit = Unit.Pascal
		};
	}
}
