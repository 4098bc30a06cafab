/*
 * Base view model for a teach button bound to a device command: the button text comes from the
 * command title, and State and IsEnabled notify bindings through Caliburn.Micro's Set. State has a
 * protected setter, so each subclass decides what lights the button.
 */
using Caliburn.Micro;
using System;
using System.Threading.Tasks;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.TeachButtonWithState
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
        /// CommandSent is raised only after the send completes; if the send throws, the event is
        /// skipped.
        /// </summary>
        public virtual async Task SendCommand()
        {
            await _command.SendCommandAsync();
            CommandSent?.Invoke(this, EventArgs.Empty);
        }
    }
}
