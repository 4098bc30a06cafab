/*
 * Tracks one boolean State and raises StateChanged with StateChangedEventArgs when it changes;
 * disposable.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Hysteresis;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.TeachButtonWithState.StateHandler;

public interface IStateHandler : IDisposable {

    event EventHandler<StateChangedEventArgs> StateChanged;
    bool State { get; }
}
