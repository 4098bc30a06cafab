/*
 * Describes the lifetime count of boot cycles as a long parameter that wraps a LongParameter. The
 * builder gives it a variable id, sub-index 2 and a title.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time.LifeTime;

public class BootCyclesLifeTimeParameter : LongParameterDecoratorBase, IBootCyclesLifeTimeParameter
{
    public BootCyclesLifeTimeParameter(LongParameter parameter) : base(parameter)
    {
    }

    public new static IDeviceParameterBuilder GetBuilder()
    {
        // Only id, sub-index and title are set, so unit and update interval keep the
        // LongParameterBuilder defaults.
        return new LongParameterBuilder<BootCyclesLifeTimeParameter>
        {
            Id = "V_Bootcycles",
            SubIndex = 2,
            Title = "Lifetime boot cycles"
        };
    }
}
