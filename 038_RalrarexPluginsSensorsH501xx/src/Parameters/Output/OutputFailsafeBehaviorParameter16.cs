/*
 * Describes one entry of the V_FailSafeBehavior variable, at sub-index 16, as a typed parameter
 * that wraps a LongParameter. GetBuilder returns the description of that entry. The constructor
 * passes the wrapped value straight to the shared failsafe base class.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Output
{
	public class OutputFailsafeBehaviorParameter16 : OutputFailsafeBehaviorParameterBase, IOutputFailsafeBehaviorParameter16
	{
		public OutputFailsafeBehaviorParameter16(LongParameter parameter)
			: base(parameter)
		{
		}

		public static IDeviceParameterBuilder GetBuilder()
		{
			// The generic argument ties the builder to this class. Sub-index 16 separates this
			// entry from the others that use the same variable id.
			return ((IDeviceParameterBuilder)new Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.LongParameterBuilder<OutputFailsafeBehaviorParameter16>()).WithVariableId("V_FailSafeBehavior")
				.WithSubIndex(16)
				.WithStates<States>()
				.WithTitle("Pin 2 (CH17)");
		}
	}
}
