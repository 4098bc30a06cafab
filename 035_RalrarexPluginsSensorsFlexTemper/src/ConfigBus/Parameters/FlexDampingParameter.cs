/*
 * Wraps a device integer parameter as output damping in seconds. The static builder sets the
 * variable id, title, unit and limits, and the constructor forwards the wrapped LongParameter to
 * the decorator base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters;

public class FlexDampingParameter : LongParameterDecoratorBase, IFlexDampingParameter
{
	public FlexDampingParameter(LongParameter parameter) : base(parameter)
	{
	}

	public static IDeviceParameterBuilder GetBuilder()
	{
		return new LongParameterBuilder<FlexDampingParameter>()
			.WithVariableId("OutputDampingSeconds")
			.WithTitle("Damping")
			.WithUnit(Unit.Second)
			.WithMaxLimit(60)
			.WithMinLimit(0);
	}
}
