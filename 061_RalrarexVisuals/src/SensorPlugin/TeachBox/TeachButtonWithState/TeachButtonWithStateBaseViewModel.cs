/*
 * Base view model for a teach button: it exposes the command title as the button text, an enabled
 * flag and a State that only derived classes can set, and it sends the device command on a press.
 * Derived classes decide what drives State.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Caliburn.Micro;

namespace Ralrarex.Visuals.SensorPlugin.TeachBox.TeachButtonWithState
{
    public abstract class TeachButtonWithStateBaseViewModel : PropertyChangedBase
    {
        private readonly IDeviceCommand _command;

        private bool _state;
        private bool _isEnabled = true;
 
        protected TeachButtonWithStateBaseViewModel(IDeviceCommand command)
        {
            _command = command;
        }

        public event EventHandler CommandSent;

        public string ButtonText => _command.Title;

        public bool IsEnabled
        {
            get => _isEnabled;
            set => Set(ref _isEnabled, value);
        }

        public bool State
        {
            get => _state;
            protected set => Set(ref _state, value);
        }

        /// <summary>
        /// Raises CommandSent only after the send completes. As an async void method it cannot be
        /// awaited by callers, and its exceptions are not returned to them.
        /// </summary>
        public virtual async void SendCommand()
        {
            await _command.SendCommandAsync();
            CommandSent?.Invoke(this, EventArgs.Empty);
        }
    }
}
