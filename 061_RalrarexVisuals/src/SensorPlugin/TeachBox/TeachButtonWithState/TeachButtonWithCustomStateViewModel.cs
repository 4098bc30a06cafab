/*
 * Teach button whose state is driven by the button itself rather than by a device parameter.
 * Sending the command sets the state to true. When a reset time is given, a pulse later calls the
 * optional reset action and sets the state back to false. SetState sets the state directly.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.Utils;

namespace Ralrarex.Visuals.SensorPlugin.TeachBox.TeachButtonWithState
{
    public class TeachButtonWithCustomStateViewModel : TeachButtonWithStateBaseViewModel, IDisposable
    {
        private readonly Pulse _resetStatePulse;
        private readonly Action _onResetAction;

        public TeachButtonWithCustomStateViewModel(IDeviceCommand command, int resetStateAfterTimeMs, Action onResetAction = null) : base(command)
        {
            _onResetAction = onResetAction;
            _resetStatePulse = new Pulse(resetStateAfterTimeMs, ResetState);
        }

        /// <summary>
        /// Creates no pulse, so after sending, the state stays true until SetState changes it; the
        /// null-conditional calls cover the missing pulse.
        /// </summary>
        public TeachButtonWithCustomStateViewModel(IDeviceCommand command) : base(command)
        {
        }

        public void Dispose()
        {
            _resetStatePulse?.Dispose();
        }

        public void SetState(bool state)
        {
            State = state;
        }

        public override void SendCommand()
        {
            base.SendCommand();
            // Set when the base call returns, and because the base method is async void this can
            // happen before the command has completed.
            State = true;
            _resetStatePulse?.Start();
        }

        private void ResetState()
        {
            _onResetAction?.Invoke();

            _resetStatePulse?.Stop();

            State = false;
        }
    }
}
