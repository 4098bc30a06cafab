/*
 * Wraps a LongParameter in a decorator that exposes the interpolator counting direction as
 * IInterpolatorDirectionParameter. CreateStates pairs raw values 0 and 1 with the two enum
 * members. GetBuilder binds the parameter to sub-index 2 of V_InterpolSetting and uses those
 * states in place of the device's own.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.EBxxx.Parameter;

/// <summary>
/// This is an implementation of a generic, writable <see cref="ILongParameter"/>.
/// </summary>
public class InterpolatorDirectionParameter : LongParameterDecoratorBase, IInterpolatorDirectionParameter
{
    public InterpolatorDirectionParameter(LongParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// The enum numbers match the raw values used in CreateStates; the Description attributes hold
    /// the display text.
    /// </summary>
    public enum States
    {
        [Description("CW (A before B, upcounting)")]
        ABeforeB = 0,
        [Description("CCW (A before B, upcounting)")]
        BBeforeA = 1,
    }

    /// <summary>
    /// Builds a new list on each call, so a caller can change it without affecting later builders.
    /// </summary>
    public static IEnumerable<DeviceState> CreateStates()
    {
        return new List<DeviceState>
        {
            new DeviceState(0, States.ABeforeB),
            new DeviceState(1, States.BBeforeA)
        };
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // Unlike the other builders here, this one sets no title.
        return new LongParameterBuilder<InterpolatorDirectionParameter>().WithVariableId("V_InterpolSetting")
            .WithSubIndex(2)
            .WithOverwritingStates(CreateStates());
    }
}
