/*
 * Models the LED power setting as a long parameter bound to the variable V_DriveGainMode, with
 * four named states. Unlike the enum-cast pattern, the builder pairs each state with a literal raw
 * value.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.OF10.Parameter;

/// <summary>
/// Key of the LED power parameter.
/// </summary>
public interface ILedPowerParameter : ILongParameter
{
}

/// <summary>
/// Wraps an existing LongParameter without adding members. The empty interface is what sets this
/// type apart.
/// </summary>
public class LedPowerParameter(LongParameter parameter) :
    LongParameterDecoratorBase(parameter),
    ILedPowerParameter {
    /// <summary>
    /// The raw values 0x000c to 0x000f are written as literals, so they differ from the enum values
    /// 0 to 3. For example, 0x000d is paired with HighAuto, whose enum value is 1.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() =>
        new LongParameterBuilder<LedPowerParameter>()
            .WithVariableId("V_DriveGainMode")
            .WithTitle("LED power")
            .WithState(0x000cL,   States.LowAuto)
            .WithState(0x000dL,    States.HighAuto)
            .WithState(0x000eL,   States.LowFixed)
            .WithState(0x000fL,    States.HighFixed)
            ;

    /// <summary>
    /// Editing these numbers does not move the registered raw values, because the builder does not
    /// derive them from the enum.
    /// </summary>
    public enum States {
        [Description("Low-automatic")]    LowAuto    = (int)0x0000L,
        [Description("High-automatic")]   HighAuto   = (int)0x0001L,
        [Description("Low-fixed")]        LowFixed   = (int)0x0002L,
        [Description("High-fixed")]       HighFixed  = (int)0x0003L
    }
}
