/*
 * Decorates a long parameter for the connection setting without adding behaviour of its own;
 * GetBuilder gives it the same string as variable id and title.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.PTxx.Parameters;

public class ConnectionTypeParameter : LongParameterDecoratorBase
{
	public ConnectionTypeParameter(LongParameter parameter) : base(parameter) { }

	public static IDeviceParameterBuilder GetBuilder()
	{
		return new LongParameterBuilder<ConnectionTypeParameter>()
			.WithVariableId("Connection")
			.WithTitle("Connection");
	}
}
