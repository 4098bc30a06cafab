using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ProcessValue;

/// <summary>
/// Mode of the process value's disruption filter: sub-index 1 of the filter's variable, whose
/// sub-index 2 is the filter time (the perturbation time parameter).
/// </summary>
public class ProcessValueFilterModeParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), IProcessValueFilterModeParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<ProcessValueFilterModeParameter>()
            .WithVariableId("V_PV_DisruptionFilter")
            .WithSubIndex(1)
            .WithTitle("Filter mode");
    }
}
