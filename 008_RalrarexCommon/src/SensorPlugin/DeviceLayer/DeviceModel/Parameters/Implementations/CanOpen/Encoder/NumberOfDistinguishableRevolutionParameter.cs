/*
 * Declares the long parameter for the count of revolutions a multiturn encoder tells apart, and
 * the builder that makes it with no factor, unit or states.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Encoder;

/// <summary>
/// How many revolutions a multiturn encoder tells apart (object 6502h of CiA 406).
/// </summary>
public class NumberOfDistinguishableRevolutionParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter)
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        // Only Id and Title are set; the Id starts with the object index, 6502.
        return new LongParameterBuilder<NumberOfDistinguishableRevolutionParameter>
        {
            Id = "6502_Number of distinguishable revolutions", Title = "Number of distinguishable revolutions"
        };
    }
}
