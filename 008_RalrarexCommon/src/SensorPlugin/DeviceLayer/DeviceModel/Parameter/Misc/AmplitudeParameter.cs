/*
 * Exposes the signal amplitude as a long device parameter. GetBuilder configures its builder, and
 * the constructor wraps the built long parameter in the decorator base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using static Ralrarex.Common.Utils.Unit;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc
{
    public class AmplitudeParameter : LongParameterDecoratorBase,
        IAmplitudeParameter
    {

        public AmplitudeParameter(LongParameter parameter)
            : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // This reads sub-index 4 of V_MeasurementValues; sub-index 5 of the same variable
            // holds the amplitude offset, so changing either index must keep them apart. It is
            // polled every 2000 ms.
            var builder = new LongParameterBuilder<AmplitudeParameter>()
                .WithVariableId("V_MeasurementValues")
                .WithSubIndex(4)
                .WithTitle("Amplitude")
                .WithUpdateIntervalMs(2000);
            return builder;
        }
    }
}
