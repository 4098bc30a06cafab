/*
 * Teach button whose State mirrors the boolean carried by a state handler's StateChanged event.
 * The view model owns the handler: Dispose unsubscribes first and then disposes it.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.TeachButtonWithState.StateHandler;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.TeachButtonWithState
{
    public class TeachButtonWithStateHandlerViewModel : TeachButtonWithStateBaseViewModel, IDisposable
    {
        private readonly IStateHandler _stateHandler;

        public TeachButtonWithStateHandlerViewModel(IDeviceCommand command, IStateHandler stateHandler) : base(command)
        {
            _stateHandler = stateHandler;
            // State only follows changes raised after this subscription, so it stays false until
            // the handler raises its first event.
            _stateHandler.StateChanged += StateHandler_StateChanged;
        }

        public void Dispose()
        {
            _stateHandler.StateChanged -= StateHandler_StateChanged;
            _stateHandler.Dispose();
        }

        /// <summary>
        /// Clears the button locally; the next StateChanged event from the handler overwrites it.
        /// </summary>
        public void SetStateToFalse()
        {
            State = false;
        }

        private void StateHandler_StateChanged(object sender, StateChangedEventArgs e)
        {
            State = e.State;
        }
    }
}
