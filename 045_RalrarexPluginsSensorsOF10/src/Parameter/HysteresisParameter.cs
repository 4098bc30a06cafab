/*
 * Models the device's hysteresis-mode setting as a long parameter with three named states. The
 * static builder binds the variable V_HysteresisMode to a title and to those states. Each state's
 * raw value is the enum member cast to long.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.OF10.Parameter;

/// <summary>
/// Key of the hysteresis mode parameter.
/// </summary>
public interface IHysteresisParameter : ILongParameter
{
}

/// <summary>
/// Wraps an existing LongParameter without adding members. Implementing the empty interface gives
/// this parameter its own type.
/// </summary>
public class HysteresisParameter(LongParameter parameter) :
    LongParameterDecoratorBase(parameter),
    IHysteresisParameter {
    /// <summary>
    /// Because the raw values are cast from the enum, renumbering a member changes the value it is
    /// registered with. For example, Standard is registered as 1.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() =>
        new LongParameterBuilder<HysteresisParameter>()
            .WithVariableId("V_HysteresisMode")
            .WithTitle("Hysteresis mode")
            .WithState((long)States.Low,      States.Low)
            .WithState((long)States.Standard, States.Standard)
            .WithState((long)States.High,     States.High)
            ;

    public enum States {
        [Description("Low")]      Low      = (int)0x0000L,
        [Description("Standard")] Standard = (int)0x0001L,
        [Description("High")]     High     = (int)0x0002L
    }
}
