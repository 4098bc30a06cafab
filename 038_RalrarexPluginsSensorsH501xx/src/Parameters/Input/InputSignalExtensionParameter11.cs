/*
 * Wraps a long-valued device parameter and gives a builder that binds it to sub-index 11 of the
 * "V_SignalExtension" variable, titled "Pin 4 (CH05)".
 */
namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Input
{
	using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
	using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
	using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
	using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

	public class InputSignalExtensionParameter11 : LongParameterDecoratorBase, IInputSignalExtensionParameter11
	{
		public InputSignalExtensionParameter11(LongParameter parameter)
			: base(parameter)
		{
		}

		public static IDeviceParameterBuilder GetBuilder()
		{
			// Each call returns a new builder typed with this class; only the sub-index sets this
			// entry apart from classes 12 to 16, which share this variable id.
			return new LongParameterBuilder<InputSignalExtensionParameter11>().WithVariableId("V_SignalExtension").WithSubIndex(11).WithTitle("Pin 4 (CH05)");
		}
	}
}
