/*
 * Models an integer output-current limit in milliamperes as a decorator over LongParameter, with a
 * static builder that binds it to a device variable and sub-index.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters;

public class OutputCondUpperCurrentLimitParameter : LongParameterDecoratorBase, IOutputCondUpperCurrentLimitParameter
{
    public OutputCondUpperCurrentLimitParameter(LongParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// The device slot is sub-index 2 of V_Cond_Current_Limit. The builder receives the milliampere
    /// unit and the 0.001 factor and applies the scaling itself.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<OutputCondUpperCurrentLimitParameter>()
            .WithVariableId("V_Cond_Current_Limit")
            .WithSubIndex(2)
            .WithUnit(Unit.Milliampere)
            .WithFactor(0.001)
            .WithTitle("Upper current limit");
    }
}
