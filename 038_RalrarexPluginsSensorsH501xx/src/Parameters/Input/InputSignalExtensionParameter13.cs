/*
 * Wraps a long-valued device parameter and gives a builder that ties it to sub-index 13 of the
 * "V_SignalExtension" variable, titled "Pin 4 (CH06)".
 */
namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Input
{
	using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
	using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
	using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
	using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

	public class InputSignalExtensionParameter13 : LongParameterDecoratorBase, IInputSignalExtensionParameter13
	{
		public InputSignalExtensionParameter13(LongParameter parameter)
			: base(parameter)
		{
		}

		public static IDeviceParameterBuilder GetBuilder()
		{
			// Odd sub-indexes in this group carry "Pin 4" titles and even ones "Pin 2"; here 13
			// pairs with CH06, one past CH05 at 11.
			return new LongParameterBuilder<InputSignalExtensionParameter13>().WithVariableId("V_SignalExtension").WithSubIndex(13).WithTitle("Pin 4 (CH06)");
		}
	}
}
