/*
 * Turns status signal events from the device model into sensor state and display text events. The
 * constructor subscribes to the model's status signal and Dispose unsubscribes. Each signaled
 * value is matched against the sender's metadata single values, and on a match StateChanged fires
 * before TextChanged, both with the event args as sender.
 */
using System;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Utils;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Plugins.Sensors.R600V.DeviceModels.Bases;
using Ralrarex.Plugins.Sensors.R600V.Groups.GroupComponents;
using Ralrarex.Plugins.Sensors.R600V.Signals;

namespace Ralrarex.Plugins.Sensors.R600V.Groups.RightPane.DeviceState;

public class SimpleDeviceStateHandler : IDeviceStateHandler, IDisposable
{
    private readonly StatusSignal _statusSignal;

    public SimpleDeviceStateHandler(R600VDeviceModelBase deviceModel)
    {
        _statusSignal = deviceModel.GetSignal<StatusSignal>();
        // The signal keeps a reference to this handler until Dispose removes it.
        _statusSignal.Signaled += StatusSignal_Signaled;
    }

    public event EventHandler<SensorState> StateChanged;
    public event EventHandler<string> TextChanged;

    public void Dispose()
    {
        _statusSignal.Signaled -= StatusSignal_Signaled;
    }

    private void StatusSignal_Signaled(object sender, StateSignaledEventArgs e)
    {
        // A sender without metadata is ignored, so neither event fires.
        if (sender is not IHaveMetaData iHasMetaData || iHasMetaData.MetaData.IsNullOrEmpty())
            return;

        // If no single value matches e.Value, nothing is raised.
        if (iHasMetaData.GetSingleValues().TryFindMatchForValue(e.Value, out var si))
        {
            // Casting through object compiles whatever si.Value's declared type is, but fails at
            // run time unless the value is a SensorState.
            StateChanged?.Invoke(e, (SensorState)(object)si.Value);
            TextChanged?.Invoke(e, ((IAbstractValue)si).Name);
        }
    }
}
