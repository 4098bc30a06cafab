/*
 * Exposes the SSC2 hysteresis width as a long parameter on V_SSC_HysteresisSettings. Its title is
 * simply Width, like its SSC1 counterpart, so the title alone does not tell the two channels
 * apart.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Hysteresis
{
    /// <summary>
    /// Implements the SSC2 interface ISsc2HysteresisWidthParameter but shares the
    /// LongParameterDecoratorBase base with the SSC1 width classes.
    /// </summary>
    public class Ssc2HysteresisWidthParameter : LongParameterDecoratorBase, ISsc2HysteresisWidthParameter
    {
        public Ssc2HysteresisWidthParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Sub-index 11 of the hysteresis settings variable is the SSC2 slot, where SSC1 uses 1 and
        /// SSC3 21.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<Ssc2HysteresisWidthParameter>()
            .WithVariableId("V_SSC_HysteresisSettings")
            .WithSubIndex(11)
            .WithTitle("Width");
    }
}
