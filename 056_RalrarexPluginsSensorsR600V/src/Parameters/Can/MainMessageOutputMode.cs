/*
 * Wraps the long-valued CAN main message output mode and builds it with a fixed variable id, the
 * title "Mode" and the States enum as its choices.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.R600V.Parameters.Can;

public class MainMessageOutputMode : LongParameterDecoratorBase
{
    public MainMessageOutputMode(LongParameter parameter) : base(parameter)
    {
    }

    public new static IDeviceParameterBuilder GetBuilder()
    {
        return DeviceParameterBuilders
            .Long<MainMessageOutputMode>()
            .WithVariableId("CAN Main Msg Output mode")
            .WithTitle("Mode")
            .WithStates<States>();
    }

    /// <summary>
    /// A separate three-value set, Off 0, On 1 and Standard 2, whose numbers overlap those of
    /// States: 2 means Standard here but Main12 in States.
    /// </summary>
    public enum GeneralStates
    {
        [Description("Off")] Off = 0,

        [Description("On")] On = 1,

        [Description("Standard")] Standard = 2
    }

    /// <summary>
    /// Values 1 to 4 add main messages one at a time, and 5 to 7 repeat that pattern with the extra
    /// messages in brackets, so 6 is "Main 1,(2,3)". Values 8 to 10 select raw ramp output, and 11
    /// and 12 select error messages.
    /// </summary>
    public enum States
    {
        [Description("Off")] Off = 0,

        [Description("Main 1")] Main1 = 1,

        [Description("Main 1,2")] Main12 = 2,

        [Description("Main 1,2,3")] Main123 = 3,

        [Description("Main 1,2,3,4")] Main1234 = 4,

        [Description("Main 1,(2)")] Main1x2 = 5,

        [Description("Main 1,(2,3)")] Main1x23 = 6,

        [Description("Main 1,(2,3,4)")] Main1x234 = 7,

        [Description("Raw up/down")] RawUpDown = 8,

        [Description("Raw down")] RawDown = 9,

        [Description("Raw up")] RawUp = 10,

        [Description("Reversible error")] ReversibleErrMsg = 11,

        [Description("Irreversible error")] IrreversibleErrMsg = 12
    }
}
