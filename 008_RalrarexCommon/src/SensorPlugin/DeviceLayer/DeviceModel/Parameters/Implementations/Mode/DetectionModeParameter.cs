using System;
using System.Collections.Generic;
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mode;

/// <summary>
/// The detection mode as a long with states, on sub-index 2 of V_OperationModes like the older
/// Parameter.SignalProcessing.DetectionModeParameter. The device values of the states come from
/// the device model that attaches it.
/// </summary>
public class DetectionModeParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), IDetectionModeParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<DetectionModeParameter>
        {
            Id = "V_OperationModes", SubIndex = 2, Title = "Detection mode"
        };
    }

    /// <summary>
    /// The states in which the zero position is shown and taught.
    /// </summary>
    public IEnumerable<Enum> GetTeachSupportingStates() => [States.DetailedRange, States.ExtendedRange];

    public enum States
    {
        [Description("Edge position")]
        EdgePosition,
        [Description("Edge negative")]
        EdgeNegative,
        Window,
        [Description("Radial displacement")]
        RadialDisplacement,
        [Description("Window plus")]
        WindowPlus,
        [Description("Window minus")]
        WindowMinus,
        Frequency,
        [Description("Transparent reflector")]
        TransparentReflector,
        Threshold,
        Distance,
        Distance100,
        Background,
        Foreground,
        [Description("Detailed range")]
        DetailedRange,
        [Description("Extended range")]
        ExtendedRange
    }
}
