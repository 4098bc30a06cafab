/*
 * Wraps a long-valued device parameter and gives a builder that ties it to sub-index 16 of the
 * "V_SignalExtension" variable, titled "Pin 2 (CH17)".
 */
namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Input
{
	using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
	using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
	using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
	using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

	public class InputSignalExtensionParameter16 : LongParameterDecoratorBase, IInputSignalExtensionParameter16
	{
		/// <summary>
		/// The given parameter is handed unchanged to the decorator base, which holds it for this
		/// wrapper.
		/// </summary>
		public InputSignalExtensionParameter16(LongParameter parameter)
			: base(parameter)
		{
		}

		public static IDeviceParameterBuilder GetBuilder()
		{
			// Sub-index 16 extends the even "Pin 2" series from 14 (CH16) to CH17; the variable id
			// matches every class in this group.
			return new LongParameterBuilder<InputSignalExtensionParameter16>().WithVariableId("V_SignalExtension").WithSubIndex(16).WithTitle("Pin 2 (CH17)");
		}
	}
}
