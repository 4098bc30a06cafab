using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.WorkingDistance;

/// <summary>
/// The minimum working distance the monitoring accepts (plugin 033), at sub-index 4 of
/// V_WorkingDistanceMonitoring, as plugin 033's temperature limits stand at sub-indices 3 (maximum)
/// and 4 (minimum) of theirs.
/// </summary>
public class MinWorkingDistanceMonitoringParameter(LongParameter parameter)
    : LongParameterDecoratorBase(parameter), IMinWorkingDistanceMonitoringParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<MinWorkingDistanceMonitoringParameter>()
            .WithVariableId("V_WorkingDistanceMonitoring")
            .WithTitle("Min. working distance")
            .WithSubIndex(4);
    }
}
