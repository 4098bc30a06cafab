/*
 * Defines the SSC1 hysteresis width mode on sub-index 4 of V_SSC_HysteresisSettings. Unlike the
 * other SSC1 hysteresis classes, it is built by StateParameterBuilder and wraps a StateParameter
 * instead of a long or float one.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc;
using static Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc.SscHysteresisWidthModeParameterBase.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Hysteresis
{
    public class Ssc1HysteresisWidthModeParameter : SscHysteresisWidthModeParameterBase, ISsc1HysteresisWidthModeParameter
    {
        public Ssc1HysteresisWidthModeParameter(StateParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Only raw value 1 is registered, as Absolute. SSC2 registers the same single state at
        /// sub-index 14.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() => new StateParameterBuilder<Ssc1HysteresisWidthModeParameter>()
            .WithVariableId("V_SSC_HysteresisSettings")
            .WithSubIndex(4)
            .WithTitle("Width mode")
            .WithState(1, Absolute);
    }
}
