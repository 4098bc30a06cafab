/*
 * Describes one entry of the V_FailSafeBehavior variable, at sub-index 4, as a typed parameter
 * that wraps a LongParameter. GetBuilder returns the description of that entry. The constructor
 * only forwards the value to the shared failsafe base class.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Output
{
	public class OutputFailsafeBehaviorParameter4 : OutputFailsafeBehaviorParameterBase, IOutputFailsafeBehaviorParameter4
	{
		public OutputFailsafeBehaviorParameter4(LongParameter parameter)
			: base(parameter)
		{
		}

		public static IDeviceParameterBuilder GetBuilder()
		{
			// The generic argument ties the builder to this class. Sub-index 4 selects this entry
			// within V_FailSafeBehavior, and the title is the label shown for it.
			return ((IDeviceParameterBuilder)new Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.LongParameterBuilder<OutputFailsafeBehaviorParameter4>()).WithVariableId("V_FailSafeBehavior")
				.WithSubIndex(4)
				.WithStates<States>()
				.WithTitle("Pin 2 (CH11)");
		}
	}
}
