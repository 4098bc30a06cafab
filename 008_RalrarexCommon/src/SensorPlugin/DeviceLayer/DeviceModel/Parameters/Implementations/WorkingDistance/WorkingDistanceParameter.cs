/*
 * Decorates a long parameter as the working distance, so that the device model can hand it out as
 * IWorkingDistanceParameter, built from the variable and title given below.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.WorkingDistance;

/// <summary>
/// The working distance an encoder measures to its scale (plugin 033), on V_WorkingDistance.
/// </summary>
public class WorkingDistanceParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), IWorkingDistanceParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        // Unlike the monitoring limits, which take sub-indices of another variable, this builder
        // sets no sub-index.
        return new LongParameterBuilder<WorkingDistanceParameter>()
            .WithVariableId("V_WorkingDistance")
            .WithTitle("Working distance");
    }
}
