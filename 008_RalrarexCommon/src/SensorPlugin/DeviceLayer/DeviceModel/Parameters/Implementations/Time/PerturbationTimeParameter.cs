/*
 * Exposes the maximum perturbation time as a long parameter wrapped by the decorator base, taken
 * from sub-index 2 of "V_PV_DisruptionFilter".
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time;

public class PerturbationTimeParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), IPerturbationTimeParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        // Only the identifier, sub-index and title are set, so the unit and update interval stay
        // at the builder's defaults.
        return new LongParameterBuilder<PerturbationTimeParameter>
        {
            Id = "V_PV_DisruptionFilter",
            SubIndex = 2,
            Title = "Max. perturbation time"
        };
    }
}
