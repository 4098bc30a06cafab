/*
 * Exposes the amplitude offset as an integer device parameter. GetBuilder configures a long
 * builder through chained With calls, and the constructor wraps the built long parameter in the
 * decorator base behind the offset interface.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using static Ralrarex.Common.Utils.Unit;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc
{
    public class AmplitudeOffsetParameter : LongParameterDecoratorBase,
        IAmplitudeOffsetParameter
    {

        public AmplitudeOffsetParameter(LongParameter parameter)
            : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // This reads sub-index 5 of V_MeasurementValues, the variable the amplitude parameter
            // reads at sub-index 4, so both values come from one variable. It refreshes every 2000
            // ms and sets no unit.
            var builder = new LongParameterBuilder<AmplitudeOffsetParameter>()
                .WithVariableId("V_MeasurementValues")
                .WithSubIndex(5)
                .WithTitle("Amplitude offset")
                .WithUpdateIntervalMs(2000);
            return builder;
        }
    }
}
