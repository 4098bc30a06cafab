/*
 * Describes the width of SSC 3's hysteresis as a plain long parameter at sub-index 21 of
 * "V_SSC_HysteresisSettings". No states or update interval are set, so the builder carries only
 * the address and the title.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc3.Hysteresis
{
    public class Ssc3HysteresisWidthParameter : LongParameterDecoratorBase, ISsc3HysteresisWidthParameter
    {
        /// <summary>
        /// Passes the wrapped parameter straight to the base class; the class keeps no state of its
        /// own.
        /// </summary>
        public Ssc3HysteresisWidthParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<Ssc3HysteresisWidthParameter>()
                .WithVariableId("V_SSC_HysteresisSettings")
                .WithSubIndex(21)
                .WithTitle("Width");
        }
    }
}
