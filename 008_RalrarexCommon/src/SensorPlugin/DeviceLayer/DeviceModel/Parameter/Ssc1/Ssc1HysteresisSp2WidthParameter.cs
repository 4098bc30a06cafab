/*
 * Exposes the switch point 2 hysteresis width as a long parameter on sub-index 3 of
 * V_SSC_HysteresisSettings. That slot comes after the switch point 1 width at 2 and before the
 * SSC1 width mode at 4.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Hysteresis
{
    public class Ssc1HysteresisSp2WidthParameter : LongParameterDecoratorBase, ISsc1HysteresisWidthParameter
    {
        public Ssc1HysteresisSp2WidthParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Only the variable, slot and title are set, and no state table is registered.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<Ssc1HysteresisSp2WidthParameter>()
            .WithVariableId("V_SSC_HysteresisSettings")
            .WithSubIndex(3)
            .WithTitle("Switch point 2 width");
    }
}
