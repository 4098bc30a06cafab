/*
 * Describes one entry of the V_FailSafeBehavior variable, at sub-index 6, as a typed parameter
 * that wraps a LongParameter. GetBuilder returns the description of that entry. The constructor
 * only forwards the value to the shared failsafe base class.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Output
{
	public class OutputFailsafeBehaviorParameter6 : OutputFailsafeBehaviorParameterBase, IOutputFailsafeBehaviorParameter6
	{
		public OutputFailsafeBehaviorParameter6(LongParameter parameter)
			: base(parameter)
		{
		}

		public static IDeviceParameterBuilder GetBuilder()
		{
			// The builder is typed to this class. Sub-index 6 and the title are the only settings
			// that differ from the other failsafe entries sharing this variable id.
			return ((IDeviceParameterBuilder)new Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.LongParameterBuilder<OutputFailsafeBehaviorParameter6>()).WithVariableId("V_FailSafeBehavior")
				.WithSubIndex(6)
				.WithStates<States>()
				.WithTitle("Pin 2 (CH12)");
		}
	}
}
