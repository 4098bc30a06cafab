/*
 * Describes the working distance monitoring's state as a long device parameter: the builder binds
 * it to sub-index 2 of V_WorkingDistanceMonitoring, which other classes also use for the enable
 * (1) and the limits (3 and 4), and pairs raw device values with the States members.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.WorkingDistance;

/// <summary>
/// The state of the working distance monitoring (plugin 033), beside its enable at sub-index 2 of
/// V_WorkingDistanceMonitoring, as the temperature monitoring's state stands beside its enable.
/// </summary>
public class WorkingDistanceMonitoringStateParameter(LongParameter parameter)
    : LongParameterDecoratorBase(parameter), IWorkingDistanceMonitoringStateParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        // The state list pairs values explicitly, so raw 0 stays Active and raw 1 stays Inactive
        // even if the enum members are reordered.
        return new LongParameterBuilder<WorkingDistanceMonitoringStateParameter>()
            .WithVariableId("V_WorkingDistanceMonitoring")
            .WithTitle("Monitoring state")
            .WithSubIndex(2)
            .WithOverwritingStates(new List<DeviceState>
            {
                new DeviceState(0, States.Active),
                new DeviceState(1, States.Inactive)
            });
    }

    public enum States
    {
        /// <summary>
        /// Description supplies each state's display text.
        /// </summary>
        [Description("Active")]
        Active,
        [Description("Inactive")]
        Inactive
    }
}
