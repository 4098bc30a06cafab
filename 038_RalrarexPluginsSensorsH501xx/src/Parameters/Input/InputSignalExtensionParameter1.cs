/*
 * Decorates the long value at sub-index 1 of V_SignalExtension, titled Pin 4 (CH00), and provides
 * its builder.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Input;

public class InputSignalExtensionParameter1 : LongParameterDecoratorBase, IInputSignalExtensionParameter1
{
	public InputSignalExtensionParameter1(LongParameter parameter) : base(parameter)
	{
	}

	public static IDeviceParameterBuilder GetBuilder()
	{
		// Unlike the debounce filters, this builder attaches no States enum, so no named states
		// are registered.
		return new LongParameterBuilder<InputSignalExtensionParameter1>()
			.WithVariableId("V_SignalExtension")
			.WithSubIndex(1)
			.WithTitle("Pin 4 (CH00)");
	}
}
