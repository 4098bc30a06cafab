/*
 * Wraps a sensor variable and forwards every member to it unchanged. The one addition is in
 * WriteToDevice, which also posts a five-second warning through the notification service when the
 * write leaves the inner variable in an error state. Reads are forwarded without any notification.
 */
using System.ComponentModel;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.Devices.Variables;

namespace Ralrarex.Common.Devices.IoLink.Variables
{
    public class NotifyingSensorVariable<T> : ISensorVariable<T>
    {
        private readonly ISensorVariable<T> _sensorVariable;
        private readonly INotificationService _notificationService;

        public NotifyingSensorVariable(ISensorVariable<T> sensorVariable, INotificationService notificationService)
        {
            _sensorVariable = sensorVariable;
            _notificationService = notificationService;
        }

        public T Value
        {
            get => _sensorVariable.Value;
            set => _sensorVariable.Value = value;
        }

        public T GetDefaultValue()
        {
            return _sensorVariable.GetDefaultValue();
        }

        public IVariableState State => _sensorVariable.State;
        public string Id => _sensorVariable.Id;
        public bool IsDynamic => _sensorVariable.IsDynamic;
        public DataItemBase Item => _sensorVariable.Item;
        public bool IsWritable => _sensorVariable.IsWritable;
        public bool IsReadable => _sensorVariable.IsReadable;

        /// <summary>
        /// Handlers are attached to the inner variable itself, so the sender they receive is the
        /// inner variable, not this wrapper.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add => _sensorVariable.PropertyChanged += value;
            remove => _sensorVariable.PropertyChanged -= value;
        }

        public event EventHandler<ValueChangedEventArgs> ValueChanged
        {
            add => _sensorVariable.ValueChanged += value;
            remove => _sensorVariable.ValueChanged -= value;
        }

        public event EventHandler<VariableStateChangedEventArgs> StateChanged
        {
            add => _sensorVariable.StateChanged += value;
            remove => _sensorVariable.StateChanged -= value;
        }

        public bool ReadFromDevice()
        {
            return _sensorVariable.ReadFromDevice();
        }

        public void WriteToDevice()
        {
            // The inner write catches its own exceptions and records them as an error state.
            // Failure is therefore detected by inspecting State afterwards, not by catching here.
            _sensorVariable.WriteToDevice();

            // Any error state present after the call triggers the warning. That includes one left
            // by an earlier failed read, when the inner write returned early for a variable that
            // is not writable.
            if (!(_sensorVariable.State is IVariableErrorState errorState))
            {
                return;
            }

            _notificationService.NotifyWarning($"Writing variable [{Id}] failed", errorState.ErrorText,
                new DisplayOptions(DisplayDuration.For5Seconds));
        }
    }
}
