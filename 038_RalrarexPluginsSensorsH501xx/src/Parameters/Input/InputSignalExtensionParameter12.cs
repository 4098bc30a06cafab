/*
 * Wraps a long-valued device parameter and gives a builder that ties it to sub-index 12 of the
 * "V_SignalExtension" variable, titled "Pin 2 (CH15)".
 */
namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Input
{
	using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
	using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
	using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
	using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

	public class InputSignalExtensionParameter12 : LongParameterDecoratorBase, IInputSignalExtensionParameter12
	{
		/// <summary>
		/// The wrapped parameter goes straight to the decorator base; this class keeps no state of
		/// its own beyond it.
		/// </summary>
		public InputSignalExtensionParameter12(LongParameter parameter)
			: base(parameter)
		{
		}

		public static IDeviceParameterBuilder GetBuilder()
		{
			// The chain sets the variable id, then sub-index 12, then the title shown for this
			// input.
			return new LongParameterBuilder<InputSignalExtensionParameter12>().WithVariableId("V_SignalExtension").WithSubIndex(12).WithTitle("Pin 2 (CH15)");
		}
	}
}
