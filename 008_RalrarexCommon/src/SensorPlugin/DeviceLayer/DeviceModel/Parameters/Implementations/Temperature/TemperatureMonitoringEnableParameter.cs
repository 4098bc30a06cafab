/*
 * Wraps a long-valued monitoring enable setting, builds on MonitoringEnableParameterBase, and
 * configures its builder with chained extension calls rather than an object initializer.
 */
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature
{
	public class TemperatureMonitoringEnableParameter : MonitoringEnableParameterBase, ITemperatureMonitoringEnableParameter
	{
		public TemperatureMonitoringEnableParameter(LongParameter parameter)
			: base(parameter)
		{
		}

		public static IDeviceParameterBuilder GetBuilder()
		{
			// Each With call returns the builder, so the variable id, the title "Enable" and
			// sub-index 1 are set in one chain.
			return new LongParameterBuilder<TemperatureMonitoringEnableParameter>()
				.WithVariableId("V_DeviceTemperatureMonitoring")
				.WithTitle("Enable")
				.WithSubIndex(1)
				.WithOverwritingStates(new List<DeviceState>
				{
					new DeviceState(0, States.Disabled),
					new DeviceState(1, States.MapToQBit),
					new DeviceState(2, States.MapToALBit),
					new DeviceState(3, States.MapToCMBit),
				});
		}
	}
}
