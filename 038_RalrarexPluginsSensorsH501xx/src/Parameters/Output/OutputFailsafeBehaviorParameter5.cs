/*
 * Describes one entry of the V_FailSafeBehavior variable, at sub-index 5, as a typed parameter
 * that wraps a LongParameter. GetBuilder returns the description of that entry. The constructor
 * only forwards the value to the shared failsafe base class.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Output
{
	public class OutputFailsafeBehaviorParameter5 : OutputFailsafeBehaviorParameterBase, IOutputFailsafeBehaviorParameter5
	{
		public OutputFailsafeBehaviorParameter5(LongParameter parameter)
			: base(parameter)
		{
		}

		public static IDeviceParameterBuilder GetBuilder()
		{
			// If the sub-index is changed, this class addresses a different entry of
			// V_FailSafeBehavior. The title and the States set stay as they are.
			return ((IDeviceParameterBuilder)new Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.LongParameterBuilder<OutputFailsafeBehaviorParameter5>()).WithVariableId("V_FailSafeBehavior")
				.WithSubIndex(5)
				.WithStates<States>()
				.WithTitle("Pin 4 (CH02)");
		}
	}
}
