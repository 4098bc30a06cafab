/*
 * Defines a string device parameter that reads the "ApplicationTag" variable, wrapping a
 * StringParameter through the decorator base, with a static builder factory.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.DFON.Parameters;

public interface IApplicationTagParameter : IStringParameter
{
}

public class ApplicationTagParameter : StringParameterDecoratorBase, IApplicationTagParameter
{
	public ApplicationTagParameter(StringParameter parameter) : base(parameter)
	{
	}

	public static IDeviceParameterBuilder GetBuilder()
	{
		// Each call returns a fresh builder, so callers never share one mutable configuration.
		return new StringParameterBuilder<ApplicationTagParameter>()
			.WithVariableId("ApplicationTag")
			.WithTitle("Application tag");
	}
}
