/*
 * Defines the SSC2 hysteresis width mode as a state parameter on sub-index 14 of
 * V_SSC_HysteresisSettings. That is ten above the SSC1 width mode at 4, the same offset as the
 * SSC2 width at 11 against SSC1 at 1.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc;
using static Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc.SscHysteresisWidthModeParameterBase.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Hysteresis
{
    public class Ssc2HysteresisWidthModeParameter : SscHysteresisWidthModeParameterBase, ISsc2HysteresisWidthModeParameter
    {
        public Ssc2HysteresisWidthModeParameter(StateParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Only raw 1 is registered, mapped to Absolute from
        /// SscHysteresisWidthModeParameterBase.States.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() => new StateParameterBuilder<Ssc2HysteresisWidthModeParameter>()
            .WithVariableId("V_SSC_HysteresisSettings")
            .WithSubIndex(14)
            .WithTitle("Width mode")
            .WithState(1, Absolute);
    }
}
