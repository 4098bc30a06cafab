/*
 * Declares the overall sensitivity setting as a long parameter in percent, with limits of 0 and
 * 100. It keeps its own reference to the wrapped parameter so that it can report whether that
 * parameter has states.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using System.ComponentModel;

namespace Ralrarex.Plugins.Sensors.R600V.Parameters.Algo;

public class SensitivityParameter : LongParameterDecoratorBase
{
    /// <summary>
    /// This field is kept next to the base wrapper because HasStates calls the wrapped parameter
    /// directly.
    /// </summary>
    private readonly LongParameter _longParameter;

    public SensitivityParameter(LongParameter parameter)
        : base(parameter)
    {
        _longParameter = parameter;
    }

    /// <summary>
    /// Returns whatever the wrapped parameter reports, so the answer depends on how that parameter
    /// was set up when it was built.
    /// </summary>
    public bool HasStates() => _longParameter.HasStates();

    public static IDeviceParameterBuilder GetBuilder() =>
        new LongParameterBuilder<SensitivityParameter>()
        .WithVariableId("ALGO Sensitivity")
        .WithUnit(Unit.Percentage)
        .WithMaxLimit(100)
        .WithMinLimit(0)
        .WithTitle("Sensitivity");

    /// <summary>
    /// Named levels numbered 0 to 2, each with a Description text, for low, normal and high
    /// sensitivity.
    /// </summary>
    public enum States
    {
        [Description("Low")]
        LowSensitivity = 0,
        [Description("Normal")]
        NormalSensitivity = 1,
        [Description("High")]
        HighSensitivity = 2
    }
}
