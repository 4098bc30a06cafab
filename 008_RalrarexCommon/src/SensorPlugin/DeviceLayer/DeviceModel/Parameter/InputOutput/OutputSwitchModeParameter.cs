/*
 * Maps the output switch mode, stored on the device as a long value, onto three named states.
 * GetBuilder pairs each raw device number with an enum member, so callers work with the names and
 * not the raw numbers.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Misc
{
    public class OutputSwitchModeParameter : LongParameterDecoratorBase, IOutputSwitchModeParameter
    {
        /// <summary>
        /// Declaration order gives PushPull 0, Pnp 1 and Npn 2. These are not the device numbers,
        /// which are set in GetBuilder.
        /// </summary>
        public enum States
        {
            [Description("Push-Pull")] PushPull,
            [Description("PNP")] Pnp,
            [Description("NPN")] Npn
        }
        
        public OutputSwitchModeParameter(LongParameter parameter) : base(parameter)
        {
        }
        
        public static IDeviceParameterBuilder GetBuilder()
        {
            // The raw values are mapped explicitly. For example, a device value of 2 maps to
            // PushPull, although the enum value of PushPull is 0. Likewise, device 0 is Pnp and
            // device 1 is Npn. Casting the raw number straight to the enum would therefore pick
            // the wrong mode.
            return new LongParameterBuilder<OutputSwitchModeParameter>()
                .WithVariableId("V_OutputSwitchMode")
                .WithSubIndex(544)
                .WithTitle("Switch mode")
                .WithOverwritingStates(
                    new DeviceState(0, States.Pnp),
                    new DeviceState(1, States.Npn),
                    new DeviceState(2, States.PushPull));
        }
    }
}
