/*
 * Exposes the output filter time as a long parameter in milliseconds, wrapping a LongParameter
 * through the decorator base and built from sub-index 12 of "V_PV_OutputFilter".
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time;

public class OutputFilterTimeParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), IOutputFilterTimeParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        // No UpdateIntervalMs is set here, unlike the operation-time parameters, so the builder's
        // default applies.
        return new LongParameterBuilder<OutputFilterTimeParameter>
        {
            Id = "V_PV_OutputFilter",
            SubIndex = 12,
            Title = "Output filter time",
            Unit = Utils.Unit.Millisecond
        };
    }
}
