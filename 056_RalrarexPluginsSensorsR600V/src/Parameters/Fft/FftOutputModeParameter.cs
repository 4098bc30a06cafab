/*
 * Wraps the long-valued FFT output mode for CAN and builds it with a fixed variable id, the title
 * "Output mode" and the States enum as its choices.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.R600V.Parameters.Fft;

public class FftOutputModeParameter : LongParameterDecoratorBase
{
    public FftOutputModeParameter(LongParameter parameter) : base(parameter)
    {
    }

    public new static IDeviceParameterBuilder GetBuilder()
    {
        return DeviceParameterBuilders
            .Long<FftOutputModeParameter>()
            .WithVariableId("CAN FFT Msg Output mode")
            .WithTitle("Output mode")
            .WithStates<States>();
    }

    /// <summary>
    /// Values are explicit, and no member uses 1. Off is 0, followed by three groups of six: 2 to 7
    /// are Diff, 8 to 13 are Abs, and 14 to 19 are Abs+Diff. Within each group the order is
    /// averaged down, up and up/down, then latest down, up and up/down, so 10 is AbsAvgUpDown and
    /// 17 is AbsDiffActDown. Member names use Act where the descriptions say latest.
    /// </summary>
    public enum States
    {
        [Description("Off")] Off = 0,

        [Description("Diff averaged down ramp")]
        DiffAvgDown = 2,

        [Description("Diff averaged up ramp")] DiffAvgUp = 3,

        [Description("Diff averaged up/down ramp")]
        DiffAvgUpDown = 4,

        [Description("Diff latest down ramp")]
        DiffActDown = 5,

        [Description("Diff latest up ramp")] DiffActUp = 6,

        [Description("Diff latest up/down ramp")]
        DiffActUpDown = 7,

        [Description("Abs averaged down ramp")]
        AbsAvgDown = 8,

        [Description("Abs averaged up ramp")] AbsAvgUp = 9,

        [Description("Abs averaged up/down ramp")]
        AbsAvgUpDown = 10,

        [Description("Abs latest down ramp")] AbsActDown = 11,

        [Description("Abs latest up ramp")] AbsActUp = 12,

        [Description("Abs latest up/down ramp")]
        AbsActUpDown = 13,

        [Description("Abs+Diff averaged down ramp")]
        AbsDiffAvgDown = 14,

        [Description("Abs+Diff averaged up ramp")]
        AbsDiffAvgUp = 15,

        [Description("Abs+Diff averaged up/down ramp")]
        AbsDiffAvgUpDown = 16,

        [Description("Abs+Diff latest down ramp")]
        AbsDiffActDown = 17,

        [Description("Abs+Diff latest up ramp")]
        AbsDiffActUp = 18,

        [Description("Abs+Diff latest up/down ramp")]
        AbsDiffActUpDown = 19,
    }
}
