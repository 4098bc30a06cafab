/*
 * Wraps a DeviceState as a selectable item that forwards its title and flag. ValueBoxViewModel is
 * an optional view model that the parameter combo boxes refresh.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Caliburn.Micro;

namespace Ralrarex.Visuals.SensorPlugin.UserControls;

public class DeviceStateItem : PropertyChangedBase, IStateItem
{
    public DeviceStateItem(DeviceState state)
    {
        State = state;
    }

    public string Title => State.Title;

    public Enum Flag => State.Flag;

    public DeviceState State { get; }

    public IValueBoxViewModel ValueBoxViewModel { get; set; }
}
