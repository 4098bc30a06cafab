/*
 * Wraps a long device parameter as the pressure offset and supplies a builder for it, with its
 * variable id, title, Pascal unit and sub-index 1.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Pressure;

public class PressureOffsetParameter : LongParameterDecoratorBase, IPressureOffsetParameter
{
	public PressureOffsetParameter(LongParameter parameter)
		: base(parameter)
	{
	}

	public static IDeviceParameterBuilder GetBuilder()
	{
		// Unlike the ambient pressure builder, this one sets no update interval.
		return new LongParameterBuilder<PressureOffsetParameter>
		{
			Id = "V_MeasurementValueOffset",
			Title = "Pressure offset",
			Unit = Unit.Pascal,
			SubIndex = 1
		};
	}
}
