/*
 * Serves as the base for state parameters backed by a SignedStateParameter, exposing them through
 * IStateParameter. It forwards every event, property and method to that one wrapped instance.
 * Alongside the usual value, title, device-assignment and sync members, it passes on the active
 * state, the default state, the assigned flags and the state list. Nothing is cached here, so each
 * read reflects whatever the wrapped parameter reports at that moment.
 */
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.IoLink.Variables;
using Ralrarex.Common.Devices.Variables;
using System;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Wrappers;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter
{
    public abstract class SignedStateParameterDecoratorBase : IStateParameter
    {
        #region Private properties

        /// <summary>
        /// Readonly and set once. Unlike the long base it is the concrete SignedStateParameter, so
        /// only that class can be wrapped.
        /// </summary>
        private readonly SignedStateParameter _parameter;

        #endregion

        #region Ctor

        /// <summary>
        /// No null check: a null argument is stored, and the first forwarded member throws a
        /// NullReferenceException.
        /// </summary>
        protected SignedStateParameterDecoratorBase(SignedStateParameter parameter)
        {
            this._parameter = parameter;
        }

        #endregion

        #region Events

        /// <summary>
        /// Both events attach handlers on the wrapped parameter; this class keeps none of its own.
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

        #endregion

        #region Public properties

        public bool IsDeviceAssigned => _parameter.IsDeviceAssigned;

        public VariableState VariableState => _parameter.VariableState;

        public ulong CyclicUpdateTimeMs => _parameter.CyclicUpdateTimeMs;

        public IList<IDeviceParameter> DependentParameters => _parameter.DependentParameters;

        public bool IsPersistent => _parameter.IsPersistent;

        /// <summary>
        /// ActualDeviceState, ActualStateTitle and ActualStateFlag are read from the wrapped
        /// parameter on each access; nothing is cached here.
        /// </summary>
        public DeviceState ActualDeviceState => _parameter.ActualDeviceState;

        public string ActualStateTitle => _parameter.ActualStateTitle;

        public System.Enum ActualStateFlag => _parameter.ActualStateFlag;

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

        public object ValueObject
        {
            get => _parameter.ValueObject;
            set => _parameter.ValueObject = value;
        }

        /// <summary>
        /// The value is a signed long; ValueObject above forwards the wrapped value in untyped
        /// form.
        /// </summary>
        public long Value
        {
            get => _parameter.Value;
            set => _parameter.Value = value;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Not virtual, so a subclass cannot add cleanup by overriding it. It disposes the wrapped
        /// parameter, affecting every holder of that instance.
        /// </summary>
        public void Dispose()
        {
            _parameter.Dispose();
        }

        public void AddDependentParameter(IDeviceParameter parameter)
        {
            _parameter.AddDependentParameter(parameter);
        }

        /// <summary>
        /// Calls the wrapped parameter's own UpdateIfNecessary, as the boolean and float bases do,
        /// not UpdateIfDynamicOrNotInSync as the long base does.
        /// </summary>
        public void UpdateIfNecessary()
        {
            _parameter.UpdateIfNecessary();
        }

        public void ForceUpdate()
        {
            _parameter.ForceUpdate();
        }

        public void UnAssignDevice()
        {
            _parameter.UnAssignDevice();
        }

        public void AssignDevice(Devices.ISensor sensor)
        {
            _parameter.AssignDevice(sensor);
        }

        public bool IsStateActive(System.Enum stateFlag)
        {
            return _parameter.IsStateActive(stateFlag);
        }

        public void SetActiveState(System.Enum stateFlag)
        {
            _parameter.SetActiveState(stateFlag);
        }

        /// <summary>
        /// params allows zero or more flags. The array goes unchanged to the wrapped parameter,
        /// which decides which assigned flags are left out.
        /// </summary>
        public IEnumerable<System.Enum> GetAssignedStateFlagsExcept(params System.Enum[] stateFlags)
        {
            return _parameter.GetAssignedStateFlagsExcept(stateFlags);
        }

        public DeviceState DefaultDeviceState
        {
            get => _parameter.DefaultDeviceState;
            set => _parameter.DefaultDeviceState = value;
        }

        public bool IsStateUnknown() => _parameter.IsStateUnknown();

        /// <summary>
        /// Hands the state to the wrapped parameter; EnumDeviceStates below reads from that same
        /// instance.
        /// </summary>
        public void AddState(DeviceState deviceState)
        {
            _parameter.AddState(deviceState);
        }

        public IEnumerable<DeviceState> EnumDeviceStates()
        {
            return _parameter.EnumDeviceStates();
        }

        #endregion

        #region ISyncable implementations

        /// <summary>
        /// The sync engine and cyclic updates live on the wrapped parameter; stopping them here
        /// stops them for every holder of that instance.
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
        /// Overload taking the period in milliseconds; CyclicUpdateTimeMs then reports what the
        /// wrapped parameter holds.
        /// </summary>
        public void StartCyclicUpdate(ulong cyclicUpdateTimeMs) => _parameter.StartCyclicUpdate(cyclicUpdateTimeMs);

        public void UpdateIfDynamicOrNotInSync() => _parameter.UpdateIfDynamicOrNotInSync();

        public void UpdateIfErrorOrUnread() => _parameter.UpdateIfErrorOrUnread();

        #endregion
    }
}
