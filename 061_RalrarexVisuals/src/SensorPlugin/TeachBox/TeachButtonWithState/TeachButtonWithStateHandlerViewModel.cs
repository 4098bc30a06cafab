/*
 * Teach button whose state follows a state handler: each StateChanged event from the handler is
 * copied into State. The view model owns the handler and unsubscribes from and disposes it in
 * Dispose. State keeps its default until the handler first reports a change.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Visuals.SensorPlugin.TeachBox.TeachButtonWithState.StateHandler;

namespace Ralrarex.Visuals.SensorPlugin.TeachBox.TeachButtonWithState
{
    public class TeachButtonWithStateHandlerViewModel : TeachButtonWithStateBaseViewModel, IDisposable
    {
        private readonly IStateHandler _stateHandler;

        public TeachButtonWithStateHandlerViewModel(IDeviceCommand command, IStateHandler stateHandler) : base(command)
        {
            _stateHandler = stateHandler;
            _stateHandler.StateChanged += StateHandler_StateChanged;
        }

        public void Dispose()
        {
            _stateHandler.StateChanged -= StateHandler_StateChanged;
            _stateHandler.Dispose();
        }

        private void StateHandler_StateChanged(object sender, StateChangedEventArgs e)
        {
              State = e.State;
        }
    }
}
