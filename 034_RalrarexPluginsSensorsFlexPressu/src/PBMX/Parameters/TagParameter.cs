/*
 * Exposes the device's application tag as a string parameter; the decorator adds no behaviour of
 * its own, so reads and writes go straight to the wrapped parameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters;

public class TagParameter : StringParameterDecoratorBase
{
	public TagParameter(StringParameter parameter)
		: base(parameter)
	{
	}

	public static IDeviceParameterBuilder GetBuilder() => new StringParameterBuilder<TagParameter>()
		.WithVariableId("ApplicationTag")
		.WithTitle("Tag number");
}
