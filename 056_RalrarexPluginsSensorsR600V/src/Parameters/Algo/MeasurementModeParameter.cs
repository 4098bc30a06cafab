/*
 * Declares the measurement mode setting as a long parameter whose values are tied to the named
 * states of the nested enum through WithStates.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using System.ComponentModel;

namespace Ralrarex.Plugins.Sensors.R600V.Parameters.Algo;

public class MeasurementModeParameter : LongParameterDecoratorBase
{
    public MeasurementModeParameter(LongParameter parameter)
        : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder() =>
        new LongParameterBuilder<MeasurementModeParameter>()
        .WithVariableId("ALGO Measurement mode")
        .WithTitle("Measurement mode")
        .WithStates<States>();

    /// <summary>
    /// Each member's number is the long value that stands for that mode, and its Description
    /// attribute holds the text for it; for example, 1 stands for differential only. Changing a
    /// number changes which stored value maps to which mode.
    /// </summary>
    public enum States
    {
        [Description("Alternating normal and differential")]
        Alternating = 0,
        [Description("Differential only")]
        DifferentialOnly = 1,
        [Description("Normal only")]
        NormalOnly = 2
    }
}
