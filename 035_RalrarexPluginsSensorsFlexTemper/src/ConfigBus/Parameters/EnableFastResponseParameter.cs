/*
 * Wraps a device boolean parameter as the fast response switch. Its static builder declares the
 * variable id and title, and the constructor passes the wrapped BooleanParameter to the decorator
 * base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters;

public class EnableFastResponseParameter : BooleanParameterDecoratorBase, IEnableFastResponseParameter
{
	public EnableFastResponseParameter(BooleanParameter parameter) : base(parameter)
	{
	}

	/// <summary>
	/// A boolean needs no limits, unit or number format, so the chain stops after the id and title.
	/// </summary>
	public static IDeviceParameterBuilder GetBuilder()
	{
		return new BoolParameterBuilder<EnableFastResponseParameter>()
			.WithVariableId("UseFastResponse")
			.WithTitle("Enable fast response mode");
	}
}
