/*
 * Wraps a long-valued device parameter and gives a builder that ties it to sub-index 14 of the
 * "V_SignalExtension" variable, titled "Pin 2 (CH16)".
 */
namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Input
{
	using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
	using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
	using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
	using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

	public class InputSignalExtensionParameter14 : LongParameterDecoratorBase, IInputSignalExtensionParameter14
	{
		/// <summary>
		/// Holds no fields of its own; reads and writes go through the wrapped parameter held by
		/// the decorator base.
		/// </summary>
		public InputSignalExtensionParameter14(LongParameter parameter)
			: base(parameter)
		{
		}

		public static IDeviceParameterBuilder GetBuilder()
		{
			// Sub-index 14 follows 12 in the "Pin 2" series, so its channel label steps from CH15
			// to CH16.
			return new LongParameterBuilder<InputSignalExtensionParameter14>().WithVariableId("V_SignalExtension").WithSubIndex(14).WithTitle("Pin 2 (CH16)");
		}
	}
}
