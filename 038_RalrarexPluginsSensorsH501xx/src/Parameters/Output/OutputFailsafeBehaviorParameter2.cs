/*
 * Describes one entry of the V_FailSafeBehavior variable, at sub-index 2, as a typed parameter
 * that wraps a LongParameter. GetBuilder returns the description of that entry. The constructor
 * only forwards the value to the shared failsafe base class.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Output
{
	public class OutputFailsafeBehaviorParameter2 : OutputFailsafeBehaviorParameterBase, IOutputFailsafeBehaviorParameter2
	{
		public OutputFailsafeBehaviorParameter2(LongParameter parameter)
			: base(parameter)
		{
		}

		public static IDeviceParameterBuilder GetBuilder()
		{
			// The builder is typed to this class. The With calls are chained on its
			// IDeviceParameterBuilder view, and the values the entry may take come from States.
			return ((IDeviceParameterBuilder)new Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.LongParameterBuilder<OutputFailsafeBehaviorParameter2>()).WithVariableId("V_FailSafeBehavior")
				.WithSubIndex(2)
				.WithStates<States>()
				.WithTitle("Pin 2 (CH10)");
		}
	}
}
