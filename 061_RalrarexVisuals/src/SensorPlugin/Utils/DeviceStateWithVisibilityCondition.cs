/*
 * Holds a device state and a visibility condition as one mutable pair; the constructor stores both
 * arguments as given, without null checks.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

namespace Ralrarex.Visuals.SensorPlugin.Utils;

public class DeviceStateWithVisibilityCondition
{
    public DeviceStateWithVisibilityCondition(DeviceState state,
        IVisibilityCondition visibilityCondition)
    {
        State = state;
        VisibilityCondition = visibilityCondition;
    }

    public IVisibilityCondition VisibilityCondition { get; set; }

    public DeviceState State { get; set; }
}
