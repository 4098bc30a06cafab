/*
 * Teach button whose lit state is set by sending its command rather than by a device parameter.
 * After the base send completes, State turns true. With the reset constructor it is cleared again
 * after the given time; with the short constructor it stays true until SetState is called.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using System;
using System.Threading.Tasks;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.TeachButtonWithState
{
    public class TeachButtonWithCustomStateViewModel : TeachButtonWithStateBaseViewModel
    {
        private readonly Action _onResetAction;
        private readonly bool _resetAfterSendCommand;
        private readonly int _resetStateAfterTimeMs;

        public TeachButtonWithCustomStateViewModel(IDeviceCommand command, int resetStateAfterTimeMs, Action onResetAction = null)
            : base(command)
        {
            _resetAfterSendCommand = true;
            _resetStateAfterTimeMs = resetStateAfterTimeMs;
            _onResetAction = onResetAction;
        }

        public TeachButtonWithCustomStateViewModel(IDeviceCommand command) : base(command)
        {
        }

        public void SetState(bool state)
        {
            State = state;
        }

        public override async Task SendCommand()
        {
            await base.SendCommand();

            State = true;

            if (!_resetAfterSendCommand)
                return;

            await Task.Run(ResetStateDelayed);
        }

        /// <summary>
        /// Waits the reset time (no wait if it is zero or less), runs the optional reset callback,
        /// then clears State, so the callback still sees State as true.
        /// </summary>
        private async Task ResetStateDelayed()
        {
            if (_resetStateAfterTimeMs > 0)
            {
                await Task.Delay(_resetStateAfterTimeMs);
            }
            _onResetAction?.Invoke();
            State = false;
        }
    }
}
