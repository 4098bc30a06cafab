using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.WorkingDistance;

/// <summary>
/// Enables the working distance monitoring (plugin 033) and routes its result to an output bit, as
/// the temperature monitoring's enable does on its own variable: sub-index 1 of
/// V_WorkingDistanceMonitoring.
/// </summary>
public class WorkingDistanceMonitoringEnableParameter(LongParameter parameter)
    : MonitoringEnableParameterBase(parameter), IWorkingDistanceMonitoringEnableParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<WorkingDistanceMonitoringEnableParameter>()
            .WithVariableId("V_WorkingDistanceMonitoring")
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
