/*
 * Describes the lifetime count of tarings as a long parameter that wraps a LongParameter. Its
 * builder is set up through an object initializer at sub-index 3.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time.LifeTime;

public class NumberOfTaringsLifeTimeParameter : LongParameterDecoratorBase, INumberOfTaringsLifeTimeParameter
{
    public NumberOfTaringsLifeTimeParameter(LongParameter parameter) : base(parameter)
    {
    }

    public new static IDeviceParameterBuilder GetBuilder()
    {
        // Unit and update interval are left unset here, so they keep whatever defaults
        // LongParameterBuilder has.
        return new LongParameterBuilder<NumberOfTaringsLifeTimeParameter>
        {
            Id = "V_NumberTarings",
            SubIndex = 3,
            Title = "Lifetime tarings"
        };
    }
}
