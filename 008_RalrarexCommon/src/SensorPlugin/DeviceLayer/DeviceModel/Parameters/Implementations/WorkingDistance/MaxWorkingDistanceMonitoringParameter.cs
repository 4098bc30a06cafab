using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.WorkingDistance;

/// <summary>
/// The maximum working distance the monitoring accepts (plugin 033), at sub-index 3 of
/// V_WorkingDistanceMonitoring, as plugin 033's temperature limits stand at sub-indices 3 (maximum)
/// and 4 (minimum) of theirs.
/// </summary>
public class MaxWorkingDistanceMonitoringParameter(LongParameter parameter)
    : LongParameterDecoratorBase(parameter), IMaxWorkingDistanceMonitoringParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<MaxWorkingDistanceMonitoringParameter>()
            .WithVariableId("V_WorkingDistanceMonitoring")
            .WithTitle("Max. working distance")
            .WithSubIndex(3);
    }
}
