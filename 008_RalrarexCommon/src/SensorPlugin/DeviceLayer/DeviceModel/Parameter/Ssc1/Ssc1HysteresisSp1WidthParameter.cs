/*
 * Exposes the switch point 1 hysteresis width as a long parameter on the shared
 * V_SSC_HysteresisSettings variable, and the constructor wraps the LongParameter built by
 * GetBuilder.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Hysteresis
{
    /// <summary>
    /// Implements the same ISsc1HysteresisWidthParameter interface as the plain SSC1 width and the
    /// switch point 2 width, so all three fill one role and differ only in sub-index and title.
    /// </summary>
    public class Ssc1HysteresisSp1WidthParameter : LongParameterDecoratorBase, ISsc1HysteresisWidthParameter
    {
        public Ssc1HysteresisSp1WidthParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Sub-index 2 of the hysteresis settings variable, next to the SSC1 width at 1.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<Ssc1HysteresisSp1WidthParameter>()
        .WithVariableId("V_SSC_HysteresisSettings")
        .WithSubIndex(2)
        .WithTitle("Switch point 1 width");
    }
}
