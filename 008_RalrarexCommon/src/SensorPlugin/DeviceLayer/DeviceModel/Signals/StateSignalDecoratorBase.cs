/*
 * Wraps a StateSignal and exposes it as IStateSignal, so derived signal types add only their
 * identity and a builder. Every event, property and method forwards to the single wrapped signal,
 * so the wrapper and any other holder of that StateSignal see the same state, subscriptions and
 * device binding. Disposing the wrapper disposes the wrapped signal.
 */
using Ralrarex.Common.MetaData;
using System;
using System.Collections.Generic;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State
{
    /// <summary>
    /// Base for the single-signal state decorators; PdoSignalBase covers the case that pairs a
    /// state signal with a writable one.
    /// </summary>
    public abstract class StateSignalDecoratorBase : IStateSignal
    {
        #region Private Fields

        /// <summary>
        /// The only state the decorator has; it is set once in the constructor and never replaced.
        /// </summary>
        private readonly StateSignal _signal;

        #endregion

        #region Ctors
        protected StateSignalDecoratorBase(StateSignal stateSignal)
        {
            _signal = stateSignal;
        }

        #endregion

        #region IDeviceSignal

        /// <summary>
        /// Handlers are attached to the wrapped signal's event, so they are raised by that signal
        /// and get its sender.
        /// </summary>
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

        public bool IsDeviceAssigned => _signal.IsDeviceAssigned;

        public ISignal BaseSignal => _signal.BaseSignal;

        public ICollection<IMetaData> MetaData => _signal.MetaData;

        public string Id => _signal.Id;

        public Type SignalType => _signal.SignalType;

        /// <summary>
        /// Comes from the wrapped state signal itself, whereas PdoSignalBase takes Name from its
        /// writable signal.
        /// </summary>
        public string Name => _signal.Name;

        public bool IsValid => _signal.IsValid;

        public bool IsActive => _signal.IsActive;

        public ISignalSource Source => _signal.Source;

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
        #endregion

        #region IManagedDeviceItem

        public void AssignDevice(Devices.ISensor sensor)
        {
            _signal.AssignDevice(sensor);
        }

        public void UnAssignDevice()
        {
            _signal.UnAssignDevice();
        }

        #endregion

        #region IDisposable

        /// <summary>
        /// Disposes the wrapped signal, so the decorator owns it and it should not be used
        /// afterwards.
        /// </summary>
        public void Dispose()
        {
            _signal.Dispose();
        }

        #endregion

        #region Base Signal Subscription

        /// <summary>
        /// Forwards the subscription to the wrapped signal; any link to BaseSignal is managed
        /// entirely there.
        /// </summary>
        public void SubscribeBaseSignal()
        {
            _signal.SubscribeBaseSignal();
        }

        public void UnsubscribeBaseSignal()
        {
            _signal.UnsubscribeBaseSignal();
        }
        #endregion
    }
}
