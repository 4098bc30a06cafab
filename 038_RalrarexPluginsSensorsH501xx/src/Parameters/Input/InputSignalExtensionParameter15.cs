/*
 * Wraps a long-valued device parameter and gives a builder that ties it to sub-index 15 of the
 * "V_SignalExtension" variable, titled "Pin 4 (CH07)".
 */
namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Input
{
	using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
	using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
	using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
	using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

	public class InputSignalExtensionParameter15 : LongParameterDecoratorBase, IInputSignalExtensionParameter15
	{
		public InputSignalExtensionParameter15(LongParameter parameter)
			: base(parameter)
		{
		}

		public static IDeviceParameterBuilder GetBuilder()
		{
			// The builder is typed with this class, and sub-index 15 continues the odd "Pin 4"
			// series after 13 (CH06), giving CH07.
			return new LongParameterBuilder<InputSignalExtensionParameter15>().WithVariableId("V_SignalExtension").WithSubIndex(15).WithTitle("Pin 4 (CH07)");
		}
	}
}
