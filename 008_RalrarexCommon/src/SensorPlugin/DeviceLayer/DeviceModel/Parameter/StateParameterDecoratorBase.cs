/*
 * Lets a concrete parameter class put its own type and interface on top of a StateParameter, while
 * all behaviour stays in the wrapped object. Each property, event and method shown here passes
 * straight through to the one StateParameter given to the constructor. State flags, device
 * assignment, synchronisation, cyclic updates and value changes therefore all live in that object.
 * Subclasses such as the teach-mode parameters add only a builder, a States enum and small helpers
 * built on IsStateActive.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.IoLink.Variables;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Wrappers;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter
{
    /// <summary>
    /// Abstract with a protected constructor, so it is only ever created through a subclass; it
    /// keeps no state of its own besides the wrapped parameter.
    /// </summary>
    public abstract class StateParameterDecoratorBase : IStateParameter
    {
        /// <summary>
        /// The single object every call reaches, set once by the constructor and never reassigned;
        /// a null argument is not caught there and fails only when a member is first used.
        /// </summary>
        private readonly StateParameter _parameter;

        protected StateParameterDecoratorBase(StateParameter parameter)
        {
            _parameter = parameter;
        }

        /// <summary>
        /// Handlers are stored on the wrapped parameter itself. This class never raises the event,
        /// so the sender a handler receives is chosen by the wrapped parameter. Removing a handler
        /// needs the same delegate that was added.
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
        public DeviceState ActualDeviceState => _parameter.ActualDeviceState;
        public string ActualStateTitle => _parameter.ActualStateTitle;
        public Enum ActualStateFlag => _parameter.ActualStateFlag;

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
        /// ValueObject is the untyped view and Value below is the long view; both go to the wrapped
        /// parameter, which alone decides how they relate.
        /// </summary>
        public object ValueObject
        {
            get => _parameter.ValueObject;
            set => _parameter.ValueObject = value;
        }

        public long Value
        {
            get => _parameter.Value;
            set => _parameter.Value = value;
        }

        /// <summary>
        /// Virtual so a subclass can release its own resources; an override has to call this base
        /// version, or the wrapped parameter is never disposed.
        /// </summary>
        public virtual void Dispose()
        {
            _parameter.Dispose();
        }

        public void AddDependentParameter(IDeviceParameter parameter)
        {
            _parameter.AddDependentParameter(parameter);
        }

        public void UnAssignDevice()
        {
            _parameter.UnAssignDevice();
        }

        public void AssignDevice(Devices.ISensor sensor)
        {
            _parameter.AssignDevice(sensor);
        }

        /// <summary>
        /// The helpers of TeachModeParameter, such as IsDisabled, rest on this check; which flag
        /// counts as active is decided entirely by the wrapped parameter.
        /// </summary>
        public bool IsStateActive(Enum stateFlag)
        {
            return _parameter.IsStateActive(stateFlag);
        }

        public void SetActiveState(Enum stateFlag)
        {
            _parameter.SetActiveState(stateFlag);
        }

        /// <summary>
        /// The params array is handed on unchanged, so a call with no flags passes an empty array
        /// rather than null.
        /// </summary>
        public IEnumerable<Enum> GetAssignedStateFlagsExcept(params Enum[] stateFlags)
        {
            return _parameter.GetAssignedStateFlagsExcept(stateFlags);
        }

        public DeviceState DefaultDeviceState
        {
            get => _parameter.DefaultDeviceState;
            set => _parameter.DefaultDeviceState = value;
        }

        public bool IsStateUnknown() => _parameter.IsStateUnknown();

        public void AddState(DeviceState deviceState)
        {
            _parameter.AddState(deviceState);
        }

        public void UpdateIfNecessary()
        {
            _parameter.UpdateIfNecessary();
        }

        public void ForceUpdate()
        {
            _parameter.ForceUpdate();
        }

        public IEnumerable<DeviceState> EnumDeviceStates()
        {
            return _parameter.EnumDeviceStates();
        }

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
        /// This overload passes an interval in milliseconds, while the parameterless
        /// StartCyclicUpdate above leaves the interval to the wrapped parameter.
        /// </summary>
        public void StartCyclicUpdate(ulong cyclicUpdateTimeMs) => _parameter.StartCyclicUpdate(cyclicUpdateTimeMs);

        public void UpdateIfDynamicOrNotInSync() => _parameter.UpdateIfDynamicOrNotInSync();

        public void UpdateIfErrorOrUnread() => _parameter.UpdateIfErrorOrUnread();

        #endregion
    }
}
