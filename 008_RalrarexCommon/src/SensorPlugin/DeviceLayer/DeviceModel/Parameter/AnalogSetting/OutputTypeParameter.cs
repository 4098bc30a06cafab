/*
 * Decorates a LongParameter as the analog output type and lists the possible output kinds as an
 * enum whose Description attributes give the display text. GetBuilder addresses sub-index 2 of
 * V_AnalogSetting, the same variable that DropoutBehaviourParameter reads at sub-index 4. No
 * DeviceStates are registered here.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using System.ComponentModel;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Misc
{
    public class OutputTypeParameter : LongParameterDecoratorBase, IOutputTypeParameter
    {
        public OutputTypeParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Values are implicit and follow declaration order: Analog4To20mA is 0,
        /// SwitchingCurrentSaturated is 4 and AnalogVoltage2To10V is 7. New members belong at the
        /// end, because inserting one shifts every later value.
        /// </summary>
        public enum States
        {
            [Description("4-20 mA")]
            Analog4To20mA,

            [Description("2-10 mA")]
            Analog2To10mA,

            [Description("0-5 V")]
            Analog0To5V,

            [Description("0-10 V")]
            Analog0To10V,

            // The switching outputs the OMxx names.
            [Description("Switching current saturated")]
            SwitchingCurrentSaturated,

            [Description("Switching current not saturated")]
            SwitchingCurrentNotSaturated,

            // The analog outputs the OM60 names beside the ones above.
            [Description("0-20 mA")]
            AnalogCurrent0To20Ma,

            [Description("2-10 V")]
            AnalogVoltage2To10V
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // The builder carries only the address and title, so values and states come from
            // elsewhere.
            return new LongParameterBuilder<OutputTypeParameter>
            {
                Id = "V_AnalogSetting",
                SubIndex = 2,
                Title = "Output type"
            };
        }
    }
}
