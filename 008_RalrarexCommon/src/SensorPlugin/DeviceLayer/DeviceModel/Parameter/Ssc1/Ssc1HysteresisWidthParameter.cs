/*
 * Exposes the SSC1 hysteresis width as a long parameter read from sub-index 1 of
 * V_SSC_HysteresisSettings.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Hysteresis
{
    public class Ssc1HysteresisWidthParameter : LongParameterDecoratorBase, ISsc1HysteresisWidthParameter
    {
        public Ssc1HysteresisWidthParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Ssc1HysteresisWidthFloatParameter is built for this same variable and sub-index, so if
        /// the slot moves, both builders must move together.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<Ssc1HysteresisWidthParameter>()
            .WithVariableId("V_SSC_HysteresisSettings")
            .WithSubIndex(1)
            .WithTitle("Width");
    }
}
