/*
 * Models the single-value teach mode as a long parameter bound to V_SV_TeachMode, with three named
 * states. Each state's raw value is its enum member cast to long.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.OF10.Parameter;

/// <summary>
/// Key of the single value teach mode parameter.
/// </summary>
public interface IOf10TeachModeParameter : ILongParameter
{
}

/// <summary>
/// Wraps an existing LongParameter without adding members; the empty interface gives it a distinct
/// type.
/// </summary>
public class Of10TeachModeParameter(LongParameter parameter) :
    LongParameterDecoratorBase(parameter),
    IOf10TeachModeParameter {
    /// <summary>
    /// The raw values come from casting the enum, so Light, Dark and Midpoint register as 0, 1 and
    /// 2. Changing an enum number changes the value registered for that state.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() =>
        new LongParameterBuilder<Of10TeachModeParameter>()
            .WithVariableId("V_SV_TeachMode")
            .WithTitle("Single Value Teach Mode")
            .WithState((long)States.Light,      States.Light)
            .WithState((long)States.Dark, States.Dark)
            .WithState((long)States.Midpoint,    States.Midpoint);

    /// <summary>
    /// These numbers double as raw values, so keep them in step with what the variable takes.
    /// </summary>
    public enum States {
        [Description("Light state teach")]      Light      = (int)0L,
        [Description("Dark state teach")] Dark = (int)1L ,
        [Description("Midpoint teach")]  Midpoint    = (int)2L
    }
}
