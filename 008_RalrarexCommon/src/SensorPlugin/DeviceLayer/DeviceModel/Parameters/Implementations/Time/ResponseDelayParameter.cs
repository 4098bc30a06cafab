/*
 * Exposes the response delay, in microseconds, as a long parameter wrapped by the decorator base.
 * Its builder reads sub-index 9 of "V_MeasurementValues" and refreshes every second.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time;

public class ResponseDelayParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), IResponseDelayParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        // NumberFormat.Integer is set explicitly here, while the other time parameters leave the
        // number format at the builder's default.
        return new LongParameterBuilder<ResponseDelayParameter>
        {
            Id = "V_MeasurementValues", 
            SubIndex = 9, 
            Title = "Response delay", 
            NumberFormat = NumberFormat.Integer,
            Unit = Unit.Microsecond, 
            UpdateIntervalMs = 1000
        };
    }
}
