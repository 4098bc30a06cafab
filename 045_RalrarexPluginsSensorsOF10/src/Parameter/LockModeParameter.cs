/*
 * Models the lock-mode setting as a long parameter bound to V_LockMode, with three named states.
 * The builder registers the first two by casting their enum members and gives the third a literal
 * raw value.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.OF10.Parameter;

/// <summary>
/// Key of the lock mode parameter.
/// </summary>
public interface ILockModeParameter : ILongParameter
{
}

/// <summary>
/// Wraps an existing LongParameter without adding members; its distinct type comes from the empty
/// interface.
/// </summary>
public class LockModeParameter(LongParameter parameter) :
    LongParameterDecoratorBase(parameter),
    ILockModeParameter {
    /// <summary>
    /// Standard and AllowSetTeach are registered as 0 and 1 by cast. AllowSetAdjust is registered
    /// with the literal 3, while its enum value is 2, so this pair does not follow the enum.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() =>
        new LongParameterBuilder<LockModeParameter>()
            .WithVariableId("V_LockMode")
            .WithTitle("Lock Mode")
            .WithState((long)States.Standard,      States.Standard)
            .WithState((long)States.AllowSetTeach, States.AllowSetTeach)
            .WithState(3L,    States.AllowSetAdjust);

    /// <summary>
    /// Renumbering Standard or AllowSetTeach changes their registered raw values, but renumbering
    /// AllowSetAdjust does not.
    /// </summary>
    public enum States {
        [Description("Standard read-only")]      Standard      = (int)0L,
        [Description("Allow set / teach")] AllowSetTeach = (int)1L ,
        [Description("Allow set and adjust")]  AllowSetAdjust    = (int)2L
    }
}
