/*
 * Forwards each member it declares to one wrapped NumericSignal, so named signal classes can share
 * that implementation under their own interfaces. Properties read and write straight through,
 * events attach handlers to the wrapped signal's events, and lifecycle calls pass on unchanged.
 * The decorator keeps no state beyond the reference. Because nothing is copied, two decorators
 * over the same NumericSignal see each other's changes, and disposing either one disposes the
 * shared instance.
 */
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Signals;
using Ralrarex.Common.Utils;
using System;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric
{
    public abstract class NumericSignalDecoratorBase : INumericSignal
    {
        /// <summary>
        /// Set once by the constructor and never replaced. A null is not caught at construction; it
        /// surfaces as a NullReferenceException on the first forwarded member.
        /// </summary>
        private readonly NumericSignal _numericSignal;

        protected NumericSignalDecoratorBase(NumericSignal numericSignal) => _numericSignal = numericSignal;

        /// <summary>
        /// Custom add/remove accessors store nothing locally: a handler added here is registered on
        /// the wrapped signal. The sender argument is therefore whatever that signal passes. A
        /// handler can be removed through either the decorator or the wrapped signal, since both
        /// reach the same event.
        /// </summary>
        public event EventHandler<NumericSignaledEventArgs> Signaled
        {
            add => _numericSignal.Signaled += value;
            remove => _numericSignal.Signaled -= value;
        }

        public event EventHandler<UnitChangedEventArgs> UnitChanged
        {
            add => _numericSignal.UnitChanged += value;
            remove => _numericSignal.UnitChanged -= value;
        }

        public event EventHandler<FactorChangedEventArgs> FactorChanged
        {
            add => _numericSignal.FactorChanged += value;
            remove => _numericSignal.FactorChanged -= value;
        }

        public event EventHandler<NumberFormatChangedEventArgs> NumberFormatChanged
        {
            add => _numericSignal.NumberFormatChanged += value;
            remove => _numericSignal.NumberFormatChanged -= value;
        }

        public event EventHandler<OffsetChangedEventArgs> OffsetChanged
        {
            add => _numericSignal.OffsetChanged += value;
            remove => _numericSignal.OffsetChanged -= value;
        }

        /// <summary>
        /// Like the other events, BaseSignalChanged only relays subscriptions; the decorator never
        /// raises anything itself.
        /// </summary>
        public event EventHandler BaseSignalChanged
        {
            add => _numericSignal.BaseSignalChanged += value;
            remove => _numericSignal.BaseSignalChanged -= value;
        }

        public event EventHandler IsActiveChanged
        {
            add => _numericSignal.IsActiveChanged += value;
            remove => _numericSignal.IsActiveChanged -= value;
        }

        /// <summary>
        /// Writes go straight to the wrapped signal with no check in this class, so whatever limits
        /// apply come from NumericSignal.
        /// </summary>
        public double Offset
        {
            get => _numericSignal.Offset;
            set => _numericSignal.Offset = value;
        }

        /// <summary>
        /// MinValue and MaxValue are forwarded independently; nothing here keeps MinValue below
        /// MaxValue.
        /// </summary>
        public double MinValue
        {
            get => _numericSignal.MinValue;
            set => _numericSignal.MinValue = value;
        }

        public double MaxValue
        {
            get => _numericSignal.MaxValue;
            set => _numericSignal.MaxValue = value;
        }

        /// <summary>
        /// The providing-parameter and converter properties only pass references through, so
        /// assigning one replaces it on the wrapped signal and on every other decorator sharing
        /// that signal.
        /// </summary>
        public IFactorProvidingParameter FactorProvidingParameter
        {
            get => _numericSignal.FactorProvidingParameter;
            set => _numericSignal.FactorProvidingParameter = value;
        }

        public IUnitProvidingParameter UnitProvidingParameter
        {
            get => _numericSignal.UnitProvidingParameter;
            set => _numericSignal.UnitProvidingParameter = value;
        }

        public INumberFormatProvidingParameter NumberFormatProvidingParameter
        {
            get => _numericSignal.NumberFormatProvidingParameter;
            set => _numericSignal.NumberFormatProvidingParameter = value;
        }

        public IParameterBasedValueConverter<double> ParameterBasedValueConverter
        {
            get => _numericSignal.ParameterBasedValueConverter;
            set => _numericSignal.ParameterBasedValueConverter = value;
        }

        #region Implementation of ISignal

        /// <summary>
        /// These read-only members mirror the wrapped signal at call time, so their values follow
        /// its state rather than being captured at construction.
        /// </summary>
        public bool IsDeviceAssigned => _numericSignal.IsDeviceAssigned;

        public ISignal BaseSignal => _numericSignal.BaseSignal;

        public ICollection<IMetaData> MetaData => _numericSignal.MetaData;

        public string Id => _numericSignal.Id;

        public Type SignalType => _numericSignal.SignalType;

        public string Name => _numericSignal.Name;

        public bool IsValid => _numericSignal.IsValid;

        public bool IsActive => _numericSignal.IsActive;

        public ISignalSource Source => _numericSignal.Source;

        #endregion

        #region Implementation of IHaveTitle

        /// <summary>
        /// Setting Title here renames the wrapped signal itself, overriding any title preset by a
        /// builder.
        /// </summary>
        public string Title
        {
            get => _numericSignal.Title;
            set => _numericSignal.Title = value;
        }

        public string TitleToolTip
        {
            get => _numericSignal.TitleToolTip;
            set => _numericSignal.TitleToolTip = value;
        }

        #endregion

        #region Implementation of IHaveUnit

        public Unit Unit
        {
            get => _numericSignal.Unit;
            set => _numericSignal.Unit = value;
        }

        #endregion

        #region Implementation of IHaveNumberFormat

        public NumberFormat NumberFormat
        {
            get => _numericSignal.NumberFormat;
            set => _numericSignal.NumberFormat = value;
        }

        #endregion

        #region Implementation of IHaveFactor

        public double Factor
        {
            get => _numericSignal.Factor;
            set => _numericSignal.Factor = value;
        }

        #endregion

        #region Implementation of IDeviceAssignable

        /// <summary>
        /// Virtual so a subclass can add work around device assignment. An override that skips the
        /// base call leaves the wrapped signal unassigned.
        /// </summary>
        public virtual void AssignDevice(Devices.ISensor sensor) => _numericSignal.AssignDevice(sensor);

        /// <summary>
        /// Devices.ISensor above resolves through the enclosing Ralrarex.Common namespace, so
        /// Ralrarex.Common.Devices is where it is found.
        /// </summary>
        public virtual void UnAssignDevice() => _numericSignal.UnAssignDevice();

        #endregion

        #region Implementation of IDisposable

        /// <summary>
        /// Disposal passes to the wrapped signal, so the decorator owns its lifetime. An override
        /// should call the base to keep that.
        /// </summary>
        public virtual void Dispose() => _numericSignal.Dispose();

        #endregion

        #region Implementation of IManagedDeviceItem

        /// <summary>
        /// Not virtual, unlike the assignment and disposal members, so subclasses cannot override
        /// base-signal subscription.
        /// </summary>
        public void SubscribeBaseSignal() => _numericSignal.SubscribeBaseSignal();

        public void UnsubscribeBaseSignal() => _numericSignal.UnsubscribeBaseSignal();

        #endregion
    }
}
