/*
 * Exposes the RTD type as a float parameter implementing IAdditionalTypeParameter, with GetBuilder
 * setting both variable id and title to "RTD type"; RtdTypeLongParameter carries the same title
 * over a long parameter with a different variable id.
 */
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.PTxx.Parameters;

public class RtdTypeFloatParameter : FloatParameterDecoratorBase, IAdditionalTypeParameter
{
	public RtdTypeFloatParameter(FloatParameter parameter) : base(parameter) { }

	public static IDeviceParameterBuilder GetBuilder()
	{
		return new FloatParameterBuilder<RtdTypeFloatParameter>()
			.WithVariableId("RTD type")
			.WithTitle("RTD type");
	}
}
