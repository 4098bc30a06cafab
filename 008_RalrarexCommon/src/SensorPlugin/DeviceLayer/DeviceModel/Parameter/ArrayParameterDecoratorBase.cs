/*
 * Wraps an ArrayParameter<T> and exposes it as IArrayParameter<T>, so derived types can add their
 * own typed identity while every member call, event subscription and property access goes straight
 * to the wrapped instance. The decorator keeps no state of its own apart from that one reference,
 * so reads, writes, device assignment, sync and cyclic updates all act on the shared inner
 * parameter. Value is the only virtual member, which makes it the single extension point for
 * derived types.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.IoLink.Variables;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Array;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Wrappers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter
{
    /// <summary>
    /// Base for typed array parameter decorators; a derived type only has to pass a constructed
    /// ArrayParameter&lt;T&gt; to the protected constructor.
    /// </summary>
    public abstract class ArrayParameterDecoratorBase<T> : IArrayParameter<T>
    {
        #region Private Fields

        /// <summary>
        /// The single wrapped parameter; all state lives here, and nothing in this class replaces
        /// it after construction.
        /// </summary>
        private readonly ArrayParameter<T> _parameter;

        #endregion

        #region Ctors

        /// <summary>
        /// No null check is made, so a null parameter only surfaces as a NullReferenceException on
        /// the first member that touches it.
        /// </summary>
        protected ArrayParameterDecoratorBase(ArrayParameter<T> parameter)
        {
            _parameter = parameter;
        }

        #endregion

        #region IDeviceParameter

        /// <summary>
        /// Handlers are attached to the wrapped parameter's event, so they are invoked by that
        /// parameter and receive whatever sender it passes.
        /// </summary>
        public event EventHandler<ValueChangedEventArgs<object>> ValueChanged
        {
            add => _parameter.ValueChanged += value;
            remove => _parameter.ValueChanged -= value;
        }

        public event EventHandler<IVariableState> VariableStateChanged
        {
            add => _parameter.VariableStateChanged += value;
            remove => _parameter.VariableStateChanged -= value;
        }

        public bool IsDeviceAssigned => _parameter.IsDeviceAssigned;

        public VariableState VariableState => _parameter.VariableState;

        public ulong CyclicUpdateTimeMs => _parameter.CyclicUpdateTimeMs;

        public IList<IDeviceParameter> DependentParameters => _parameter.DependentParameters;

        public bool IsPersistent => _parameter.IsPersistent;

        /// <summary>
        /// Setting this writes through to the wrapped parameter, so the change is seen by every
        /// other holder of the same instance.
        /// </summary>
        public IEnumerable<DetailedDeviceStatusDescription> CustomStatusDescriptions
        {
            get => _parameter.CustomStatusDescriptions;
            set => _parameter.CustomStatusDescriptions = value;
        }

        public event EventHandler<FactorChangedEventArgs> FactorChanged
        {
            add => _parameter.FactorChanged += value;
            remove => _parameter.FactorChanged -= value;
        }

        public double Factor
        {
            get => _parameter.Factor;
            set => _parameter.Factor = value;
        }

        /// <summary>
        /// Reads and writes the wrapped parameter directly, so an override of Value in a derived
        /// type does not change what this property returns.
        /// </summary>
        public object ValueObject
        {
            get => _parameter.ValueObject;
            set => _parameter.ValueObject = value;
        }

        #endregion

        #region IArrayParameter

        /// <summary>
        /// Virtual so derived decorators can change what the typed value looks like; without an
        /// override it returns the wrapped parameter's array as is.
        /// </summary>
        public virtual T[] Value => _parameter.Value;

        public string Title
        {
            get => _parameter.Title;
            set => _parameter.Title = value;
        }

        public string TitleToolTip
        {
            get => _parameter.TitleToolTip;
            set => _parameter.TitleToolTip = value;
        }

        /// <summary>
        /// Disposes the wrapped parameter, so the decorator owns it and the inner instance should
        /// not be used afterwards.
        /// </summary>
        public void Dispose()
        {
            _parameter.Dispose();
        }

        #endregion

        #region IHaveDependentParameters

        /// <summary>
        /// The dependency is registered on the wrapped parameter, so it shows up in
        /// DependentParameters of both the decorator and the inner instance.
        /// </summary>
        public void AddDependentParameter(IDeviceParameter parameter)
        {
            _parameter.AddDependentParameter(parameter);
        }

        #endregion

        #region IManagedDeviceItem

        public void UnAssignDevice()
        {
            _parameter.UnAssignDevice();
        }

        /// <summary>
        /// Device binding is held by the wrapped parameter; IsDeviceAssigned reports that same
        /// state.
        /// </summary>
        public void AssignDevice(Devices.ISensor sensor)
        {
            _parameter.AssignDevice(sensor);
        }

        #endregion

        #region ISyncable

        public void UpdateIfNecessary()
        {
            _parameter.UpdateIfNecessary();
        }

        public void ForceUpdate()
        {
            _parameter.ForceUpdate();
        }

        /// <summary>
        /// The sync engine is stored on the wrapped parameter, so the update methods below run
        /// through whichever engine was last set there.
        /// </summary>
        public void SetSyncEngine(IVariableSyncEngine syncEngine)
        {
            _parameter.SetSyncEngine(syncEngine);
        }

        public void StartCyclicUpdate()
        {
            _parameter.StartCyclicUpdate();
        }

        public void StopCyclicUpdate()
        {
            _parameter.StopCyclicUpdate();
        }

        #endregion
    

        #region Device parameter options

        public IList<IHistogramBinIntervals> DependentHistogramBinIntervals => _parameter.DependentHistogramBinIntervals;

        public bool WriteUnchangedValues
        {
            get => _parameter.WriteUnchangedValues;
            set => _parameter.WriteUnchangedValues = value;
        }

        public IVariableDecoratorFactory VariableDecoratorFactory
        {
            get => _parameter.VariableDecoratorFactory;
            set => _parameter.VariableDecoratorFactory = value;
        }

        public void AddDependentHistogramBinIntervals(IHistogramBinIntervals histogramBinIntervals) => _parameter.AddDependentHistogramBinIntervals(histogramBinIntervals);

        /// <summary>
        /// Overload that passes an explicit period in milliseconds, unlike the parameterless
        /// StartCyclicUpdate above.
        /// </summary>
        public void StartCyclicUpdate(ulong cyclicUpdateTimeMs) => _parameter.StartCyclicUpdate(cyclicUpdateTimeMs);

        public void UpdateIfDynamicOrNotInSync() => _parameter.UpdateIfDynamicOrNotInSync();

        public void UpdateIfErrorOrUnread() => _parameter.UpdateIfErrorOrUnread();

        #endregion
    }
}
