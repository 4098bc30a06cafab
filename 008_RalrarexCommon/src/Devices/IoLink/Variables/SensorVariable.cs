/*
 * Base for device-backed variables. It owns the variable state, raises property and change events,
 * and runs reads and writes to the device; subclasses supply the typed value and the raw read,
 * write and default logic. ReadFromDevice and WriteToDevice check access rights, call the subclass
 * hook and set SyncWithDevice on success. Any exception becomes an ErrorVariableState that is
 * logged and stored. Subclasses must call Initialize at the end of their constructor to load the
 * default value and set the first state.
 */
using System;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Utils;
using Ralrarex.Common.Devices.Variables;

namespace Ralrarex.Common.Devices.IoLink.Variables
{
    public abstract class SensorVariable<T> : ModelPropertyChangedBase, ISensorVariable<T>
    {
        protected readonly IDataItemAccessor Accessor;
        /// <summary>
        /// Set instead of Accessor for a variable built on a handler; the subclass then reads,
        /// writes and takes its default through it.
        /// </summary>
        protected readonly VariableHandler<T> Handler;
        protected DataItemBase DataItem;

        /// <summary>
        /// The field is static in a generic class, so one logger exists per closed type argument
        /// and is shared by all of its instances.
        /// </summary>
        protected static ILogger Logger = Logging.Logger<SensorVariable<T>>.Create();

        protected SensorVariable(IDataItemAccessor accessor, DataItemBase dataItem)
        {
            Accessor = accessor;
            DataItem = dataItem;
        }

        protected SensorVariable(VariableHandler<T> handler, IDataItem dataItem)
        {
            Handler = handler;
            // The cast throws InvalidCastException when the item does not derive from
            // DataItemBase.
            DataItem = (DataItemBase)dataItem;
        }

        public DataItemBase Item => DataItem;

        public event EventHandler<ValueChangedEventArgs> ValueChanged;
        public event EventHandler<VariableStateChangedEventArgs> StateChanged;

        public abstract T Value { get; set; }
        public abstract T GetDefaultValue();

        protected abstract void InitWithDefaultValue();
        protected abstract bool IsLocalValueNull();
        protected abstract bool ReadValue();
        protected abstract void WriteValue();

        private IVariableState _state = CommonVariableState.Create(VariableState.Unknown);
        public IVariableState State
        {
            get => _state;
            protected set
            {
                // Only the kind is compared. A second error state after a first one is therefore
                // not stored, and ErrorText keeps the earlier message.
                if (_state?.Type != value?.Type)
                {
                    _state = value;
                    NotifyOfPropertyChange(nameof(State));
                    StateChanged?.Invoke(this, new VariableStateChangedEventArgs(value));
                }
            }
        }

        /// <summary>
        /// Any access value other than write-only counts as readable, and any value other than
        /// read-only as writable.
        /// </summary>
        public bool IsReadable => Item.AccessRights != Access.WriteOnly;
        public bool IsWritable => Item.AccessRights != Access.ReadOnly;

        public string Id => DataItem.Id;
        public bool IsDynamic => DataItem.Dynamic;
        public bool ReadFromDevice()
        {
            if (!IsReadable)
            {
                return false;
            }

            var valueChanged = false;
            try
            {
                valueChanged = ReadValue();
                // State is set before Value is announced, so change listeners already see the
                // synced state. An unreadable variable returns false without touching state.
                State = CommonVariableState.Create(VariableState.SyncWithDevice);
                if (valueChanged)
                {
                    NotifyOfPropertyChange(nameof(Value));
                    ValueChanged?.Invoke(this, new ValueChangedEventArgs());
                }
            }
            catch (Exception ex)
            {
                var errorState = ErrorVariableState.Create(ex, VariableAction.Read, Id);
                Logger.Warning(errorState.Error, errorState.ErrorText);
                State = errorState;
            }

            return valueChanged;
        }

        public void WriteToDevice()
        {
            if (!IsWritable)
            {
                return;
            }

            try
            {
                Logger.Debug($"Write value [{Value}] to sensor variable [{Id}].");
                WriteValue();
                State = CommonVariableState.Create(VariableState.SyncWithDevice);
                // A successful write always announces a Value change, even when the written value
                // equals the one last read.
                NotifyOfPropertyChange(nameof(Value));
                ValueChanged?.Invoke(this, new ValueChangedEventArgs());
            }
            catch (Exception ex)
            {
                var errorState = ErrorVariableState.Create(ex, VariableAction.Write, Id);
                Logger.Warning(errorState.Error, errorState.ErrorText);
                State = errorState;
            }
        }

        protected void Initialize()
        {
            InitWithDefaultValue();
            if (IsLocalValueNull())
            {
                State = CommonVariableState.Create(VariableState.Unknown);
            }
            else
            {
                State = CommonVariableState.Create(VariableState.DefaultValue);
            }
            // Needed because the state starts as Unknown. Setting Unknown again does not pass the
            // setter's kind check, so otherwise no notification would be raised.
            NotifyOfPropertyChange(nameof(State));
        }
    }
}
