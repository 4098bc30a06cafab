/*
 * Wraps the cut-off frequency of the input filter as a state parameter at sub-index 2 of
 * V_PV_FIRFilter. GetBuilder maps the raw values 0 to 9 onto the nested States enum, and the
 * Description texts supply readable frequencies. The enable flag at sub-index 1 of the same
 * variable lives in InputLowPassFilterEnableParameter.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.LowPassFilter
{
    public class InputLowPassFilterCutOffFrequencyParameter : StateParameterDecoratorBase,
        IInputLowPassFilterCutOffFrequencyParameter
    {
        public InputLowPassFilterCutOffFrequencyParameter(StateParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Each raw value here equals the numeric value of the enum member it maps to. For
            // example, raw 4 maps to Hz50, which is declared as 4 and described as 50 Hz. Higher
            // raw values mean lower frequencies, from 1 kHz at 0 down to 1 Hz at 9.
            return new StateParameterBuilder<InputLowPassFilterCutOffFrequencyParameter>()
                .WithVariableId("V_PV_FIRFilter")
                .WithSubIndex(2)
                .WithTitle("Cut-Off-Frequency")
                .WithState(new DeviceState(0, States.KHz1))
                .WithState(new DeviceState(1, States.Hz500))
                .WithState(new DeviceState(2, States.Hz200))
                .WithState(new DeviceState(3, States.Hz100))
                .WithState(new DeviceState(4, States.Hz50))
                .WithState(new DeviceState(5, States.Hz20))
                .WithState(new DeviceState(6, States.Hz10))
                .WithState(new DeviceState(7, States.Hz5))
                .WithState(new DeviceState(8, States.Hz2))
                .WithState(new DeviceState(9, States.Hz1));
        }

        /// <summary>
        /// The explicit numbers keep each member equal to its raw device value. Reordering or
        /// inserting members without keeping those numbers would break that match with GetBuilder.
        /// </summary>
        public enum States
        {
            [Description("1 kHz")]
            KHz1 = 0,

            [Description("500 Hz")]
            Hz500 = 1,

            [Description("200 Hz")]
            Hz200 = 2,

            [Description("100 Hz")]
            Hz100 = 3,

            [Description("50 Hz")]
            Hz50 = 4,

            [Description("20 Hz")]
            Hz20 = 5,

            [Description("10 Hz")]
            Hz10 = 6,

            [Description("5 Hz")]
            Hz5 = 7,

            [Description("2 Hz")]
            Hz2 = 8,

            [Description("1 Hz")]
            Hz1 = 9
        }
    }
}
