/*
 * Describes sub-index 9 of V_MeasurementValues as a whole number of microseconds with a 1000 ms
 * update interval; the decorator adds no behaviour of its own.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.MeasurementValues
{
    public class ResponseDelayParameter : LongParameterDecoratorBase, IResponseDelayParameter
    {
        public ResponseDelayParameter(LongParameter parameter) : base(parameter) {}

        public static IDeviceParameterBuilder GetBuilder()
        {
            // The long base matches the integer format, so a raw 250 stands for 250 microseconds.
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
}
