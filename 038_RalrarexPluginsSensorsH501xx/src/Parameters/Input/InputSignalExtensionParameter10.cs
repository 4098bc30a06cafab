/*
 * Decorates the long value at sub-index 10 of V_SignalExtension, titled Pin 2 (CH14), and provides
 * its builder.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Input;

public class InputSignalExtensionParameter10 : LongParameterDecoratorBase, IInputSignalExtensionParameter10
{
	public InputSignalExtensionParameter10(LongParameter parameter) : base(parameter)
	{
	}

	public static IDeviceParameterBuilder GetBuilder()
	{
		// Sub-index 10 selects this pin's entry; like sub-index 1, it gets only a variable, a
		// sub-index and a title, with no state list.
		return new LongParameterBuilder<InputSignalExtensionParameter10>()
			.WithVariableId("V_SignalExtension")
			.WithSubIndex(10)
			.WithTitle("Pin 2 (CH14)");
	}
}
