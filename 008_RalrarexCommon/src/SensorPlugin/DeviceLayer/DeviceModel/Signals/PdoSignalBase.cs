/*
 * Combines a StateSignal, which supplies the readable state, events and identity, with a
 * WritableSignal<T>, which takes written values, and presents both as a single IPdoSignal<T>.
 * Reads and event subscriptions go only to the state signal, Write goes only to the writable
 * signal, and device assignment, unassignment and disposal are applied to both in a fixed order.
 */
using Ralrarex.Common.MetaData;
using System;
using System.Collections.Generic;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals
{
    /// <summary>
    /// Base for process-data output signals; derived types only fix T and supply a builder.
    /// </summary>
    public abstract class PdoSignalBase<T> : IPdoSignal<T>
    {
        #region Private Fields

        private readonly StateSignal _signal;
        /// <summary>
        /// Receives every Write call and is the source of Name; all other identity members come
        /// from _signal.
        /// </summary>
        private readonly WritableSignal<T> _writableSignal;

        #endregion

        #region Ctors

        protected PdoSignalBase(StateSignal stateSignal, WritableSignal<T> writableSignal)
        {
            _signal = stateSignal;
            _writableSignal = writableSignal;
        }

        #endregion

        #region IDeviceSignal

        public event EventHandler<StateSignaledEventArgs> Signaled
        {
            add => _signal.Signaled += value;
            remove => _signal.Signaled -= value;
        }

        public event EventHandler BaseSignalChanged
        {
            add => _signal.BaseSignalChanged += value;
            remove => _signal.BaseSignalChanged -= value;
        }

        public event EventHandler IsActiveChanged
        {
            add => _signal.IsActiveChanged += value;
            remove => _signal.IsActiveChanged -= value;
        }

        /// <summary>
        /// Reflects only the state signal's assignment, not the writable signal's.
        /// </summary>
        public bool IsDeviceAssigned => _signal.IsDeviceAssigned;

        public ISignal BaseSignal => _signal.BaseSignal;

        public ICollection<IMetaData> MetaData => _signal.MetaData;

        public string Id => _signal.Id;

        public Type SignalType => _signal.SignalType;

        /// <summary>
        /// Taken from the writable signal, unlike Id and Title, which come from the state signal.
        /// </summary>
        public string Name => _writableSignal.Name;

        public string Title
        {
            get => _signal.Title;
            set => _signal.Title = value;
        }

        public string TitleToolTip
        {
            get => _signal.TitleToolTip;
            set => _signal.TitleToolTip = value;
        }

        public bool IsValid => _signal.IsValid;

        public bool IsActive => _signal.IsActive;

        public ISignalSource Source => _signal.Source;

        #endregion

        #region IManagedDeviceItem

        /// <summary>
        /// The state signal is assigned first; if that call throws, the writable signal stays
        /// unassigned.
        /// </summary>
        public void AssignDevice(Devices.ISensor sensor)
        {
            _signal.AssignDevice(sensor);
            _writableSignal.AssignDevice(sensor);
        }

        /// <summary>
        /// Same order as AssignDevice, so a throw from the state signal leaves the writable signal
        /// still assigned.
        /// </summary>
        public void UnAssignDevice()
        {
            _signal.UnAssignDevice();
            _writableSignal.UnAssignDevice();
        }

        #endregion

        #region IPdoSignal

        /// <summary>
        /// The value goes only to the writable signal; no event on this object is raised here
        /// directly.
        /// </summary>
        public void Write(T value)
        {
            _writableSignal.Write(value);
        }
        #endregion

        #region IDisposable

        /// <summary>
        /// Both wrapped signals are disposed, state signal first, so this object owns both.
        /// </summary>
        public void Dispose()
        {
            _signal.Dispose();
            _writableSignal.Dispose();
        }

        #endregion
    }
}
