/*
 * Describes the revolution count as a long parameter that wraps a LongParameter. It is built with
 * chained extension methods that set id, sub-index, title and refresh rate.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time.LifeTime;

public class RevolutionsCountTimeLifeTimeParameter : LongParameterDecoratorBase, IRevolutionsCountTimeLifeTimeParameter
{
    public RevolutionsCountTimeLifeTimeParameter(LongParameter parameter) : base(parameter)
    {
    }

    public new static IDeviceParameterBuilder GetBuilder()
    {
        // Sets sub-index 3 and a 1000 ms refresh. No unit, factor or number format is given, so
        // these keep the builder's defaults.
        return new LongParameterBuilder<RevolutionsCountTimeLifeTimeParameter>()
            .WithVariableId("V_RevolutionCount")
            .WithSubIndex(3)
            .WithTitle("Revolution count")
            .WithUpdateIntervalMs(1000);
    }
}
