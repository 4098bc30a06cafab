using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput
{
    public class OutputSwitchModeParameter : StateParameterDecoratorBase, IOutputSwitchModeParameter
    {
        public enum States
        {
            [Description("Push-Pull")] PushPull,
            [Description("PNP")] Pnp,
            [Description("NPN")] Npn
        }
        
        public OutputSwitchModeParameter(StateParameter parameter) : base(parameter)
        {
        }
        
        /// <summary>
        /// The overwriting states put Pnp at 0, Npn at 1 and PushPull at 2, which is not the enum
        /// order, so enum positions never equal device values.
        /// </summary>
        public static Builder.IDeviceParameterBuilder GetBuilder()
        {
            return new Builder.StateParameterBuilder<OutputSwitchModeParameter>()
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
