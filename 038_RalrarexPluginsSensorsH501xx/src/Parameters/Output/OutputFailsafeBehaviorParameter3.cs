/*
 * Describes one entry of the V_FailSafeBehavior variable, at sub-index 3, as a typed parameter
 * that wraps a LongParameter. GetBuilder returns the description of that entry. The constructor
 * only forwards the value to the shared failsafe base class.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Output
{
	public class OutputFailsafeBehaviorParameter3 : OutputFailsafeBehaviorParameterBase, IOutputFailsafeBehaviorParameter3
	{
		public OutputFailsafeBehaviorParameter3(LongParameter parameter)
			: base(parameter)
		{
		}

		public static IDeviceParameterBuilder GetBuilder()
		{
			// Only the sub-index and the title set this entry apart. The variable id and the
			// States set match those of the other failsafe entries in this namespace.
			return ((IDeviceParameterBuilder)new Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.LongParameterBuilder<OutputFailsafeBehaviorParameter3>()).WithVariableId("V_FailSafeBehavior")
				.WithSubIndex(3)
				.WithStates<States>()
				.WithTitle("Pin 4 (CH01)");
		}
	}
}
