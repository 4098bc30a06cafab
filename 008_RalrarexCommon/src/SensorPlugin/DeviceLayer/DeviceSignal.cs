/*
 * Resolves which of a sensor's signals this device signal stands for, and forwards its identity,
 * validity, source and metadata queries to that signal. Built from a descriptor, it listens to the
 * descriptor's source-selection parameter, and on every change of that parameter and on every
 * AssignDevice it takes the signal ID from the description for the parameter's current state.
 * Built from a title and ID, it keeps the fixed ID. Either way, it looks the ID up among the
 * sensor's signals, passes the match to the subclass through AssignBaseSignal, then raises
 * BaseSignalChanged and IsActiveChanged. Nothing is resolved before a sensor is assigned.
 */
using Ralrarex.Common.MetaData;
using System;
using System.Linq;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Signals;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.SignalDescription;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Exceptions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer
{
    public abstract class DeviceSignal : IDeviceSignal
    {
        /// <summary>
        /// Set only by the descriptor constructor; stays null for the title/ID constructor.
        /// </summary>
        private readonly DeviceSignalDescriptor _signalDescriptor;
        /// <summary>
        /// Non-null only when built from a descriptor; its ActualStateFlag chooses which signal
        /// description applies.
        /// </summary>
        private readonly DeviceModel.Parameters.BaseTypes.IParameterWithDeviceStates _sourceSelectionParameter;
        private Devices.ISensor _sensor;
        /// <summary>
        /// ID matched against the sensor's signal IDs; overwritten from the chosen description
        /// whenever the source selection is re-read.
        /// </summary>
        private string _signalId;

        /// <summary>
        /// Comes from the title/ID constructor or from the chosen description's IntervalMs; not
        /// read in this class.
        /// </summary>
        protected double Interval;

        /// <summary>
        /// Disposed in Dispose if it has been set.
        /// </summary>
        protected IDisposable Subscription;

        protected DeviceSignal(string title, string signalId, double interval)
        {
            Title = title;
            _signalId = signalId;
            Interval = interval;
        }

        protected DeviceSignal(DeviceSignalDescriptor signalDescriptor)
        {
            _signalDescriptor = signalDescriptor;
            _sourceSelectionParameter = signalDescriptor.SourceSelectionParameter;
            _sourceSelectionParameter.ValueChanged += SourceSelectionParameter_ValueChanged;
            // No sensor is assigned yet, so this returns without resolving anything; the first
            // real lookup happens in AssignDevice.
            UpdateBaseSignal();
        }

        public event EventHandler BaseSignalChanged;

        public event EventHandler IsActiveChanged;

        public ISignal BaseSignal { get; protected set; }

        /// <summary>
        /// When true, the signal ID follows the description for the parameter's current state
        /// instead of staying fixed.
        /// </summary>
        private bool SignalHasMultipleSources => _sourceSelectionParameter != null;

        public string Title { get; set; }

        public string TitleToolTip { get; set; }

        public bool IsDeviceAssigned { get; private set; }
        /// <summary>
        /// These pass straight through to BaseSignal, so they need a base signal to have been
        /// assigned first.
        /// </summary>
        public string Id => BaseSignal.Id;
        public Type SignalType => BaseSignal.SignalType;
        public string Name => BaseSignal.Name;
        public bool IsValid => BaseSignal.IsValid;
        public bool IsActive => BaseSignal.IsActive;
        public ISignalSource Source => BaseSignal.Source;
        public System.Collections.Generic.ICollection<IMetaData> MetaData => BaseSignal.MetaData;

        /// <summary>
        /// IsDeviceAssigned is set before the lookup, so it stays true even if the lookup throws
        /// InvalidDeviceException for a sensor without signals or without the wanted ID.
        /// </summary>
        public void AssignDevice(Devices.ISensor sensor)
        {
            _sensor = sensor;
            IsDeviceAssigned = true;
            UpdateBaseSignal();
        }

        /// <summary>
        /// Only clears the flag; the sensor and base signal stay, and a later source-selection
        /// change still resolves against that sensor.
        /// </summary>
        public void UnAssignDevice()
        {
            IsDeviceAssigned = false;
        }

        /// <summary>
        /// Detaching from the source-selection parameter stops its value changes from calling back
        /// into this object.
        /// </summary>
        public virtual void Dispose()
        {
            if (_sourceSelectionParameter != null)
            {
                _sourceSelectionParameter.ValueChanged -= SourceSelectionParameter_ValueChanged;
            }
            Subscription?.Dispose();
        }

        /// <summary>
        /// Called with each newly resolved sensor signal, before BaseSignalChanged fires.
        /// </summary>
        public abstract void AssignBaseSignal(ISignal signal);

        /// <summary>
        /// Copies the name, interval and signal ID of the description for the parameter's
        /// ActualStateFlag; a null name keeps the current title. It needs the source-selection
        /// parameter, so it is only called when one exists.
        /// </summary>
        protected virtual IDeviceSignalDescription UpdateBaseSignalProperties()
        {
            var deviceSignalDescription =
                _signalDescriptor.GetSignalPropertiesFor(_sourceSelectionParameter.ActualStateFlag);
            Title = deviceSignalDescription.Name ?? Title;
            Interval = deviceSignalDescription.IntervalMs;
            _signalId = deviceSignalDescription.SignalId;
            return deviceSignalDescription;
        }

        private void SourceSelectionParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            UpdateBaseSignal();
        }

        /// <summary>
        /// Runs on construction, on AssignDevice and on every source-selection change; without an
        /// assigned sensor it does nothing.
        /// </summary>
        private void UpdateBaseSignal()
        {
            if (_sensor == null)
            {
                return;
            }
            if (SignalHasMultipleSources)
            {
                // Must run before GetBaseSignal, because it replaces _signalId with the ID for the
                // current state.
                UpdateBaseSignalProperties();
            }
            // An IO-Link sensor's signals come from its IODD; any other sensor lists its own.
            var sensorSignals = (_sensor is IIoLinkSensor ioLinkSensor ? ioLinkSensor.IoddExt?.GetSignals() : _sensor.GetSignals())?.ToList();
            if (sensorSignals == null)
            {
                // Also reached by an IO-Link sensor whose IoddExt is null.
                throw new InvalidDeviceException("No signals found for device");
            }
            var baseSignal = GetBaseSignal(sensorSignals);
            AssignBaseSignal(baseSignal);
            // A new base signal may differ in its active state as well.
            BaseSignalChanged?.Invoke(this, EventArgs.Empty);
            IsActiveChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Returns the first signal whose Id equals _signalId under an invariant-culture
        /// comparison, or throws InvalidDeviceException if none matches.
        /// </summary>
        private ISignal GetBaseSignal(System.Collections.Generic.IEnumerable<ISignal> sensorSignals)
        {
            return sensorSignals.FirstOrDefault(sensorSignal =>
                sensorSignal.Id.Equals(_signalId, StringComparison.InvariantCulture)) ??
                   throw new InvalidDeviceException($"Signal with ID {_signalId} could not be found.");
        }
    }
}
