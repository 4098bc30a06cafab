/*
 * Provides the base for long-valued device parameters by wrapping one ILongParameter. It forwards
 * to it the numeric members (value, scaling, unit, number format, limiter and their provider
 * parameters), the device-state members, and the sync and cyclic-update members. Unlike the
 * boolean, float and signed-state bases, it accepts the interface rather than a concrete class, so
 * any ILongParameter can be wrapped, including another decorator of this kind. Two members do more
 * than forward: IsPersistent depends on the wrapped object's concrete type, and UpdateIfNecessary
 * calls a different update method. Value and Dispose are virtual, so subclasses can intercept
 * value access and cleanup.
 */
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.IoLink.Variables;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Utils;
using System;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Wrappers;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long
{
    public abstract class LongParameterDecoratorBase : ILongParameter
    {
        #region Private properties

        /// <summary>
        /// Typed as the interface, so ValueItems, the state members and the other forwarded members
        /// work for any implementation; only IsPersistent needs the concrete LongParameter.
        /// </summary>
        private readonly ILongParameter _parameter;

        #endregion

        #region Ctor

        /// <summary>
        /// No null check: a null argument is stored, and the first forwarded member throws a
        /// NullReferenceException. The derived parameters shown all pass a LongParameter here.
        /// </summary>
        protected LongParameterDecoratorBase(ILongParameter parameter)
        {
            this._parameter = parameter;
        }

        #endregion

        #region Events

        /// <summary>
        /// The seven event accessors attach and detach handlers on the wrapped parameter. The
        /// decorator keeps no handlers itself, and a stack of nested decorators passes each handler
        /// down to the innermost parameter.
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

        public event EventHandler<UnitChangedEventArgs> UnitChanged
        {
            add => _parameter.UnitChanged += value;
            remove => _parameter.UnitChanged -= value;
        }

        public event EventHandler<FactorChangedEventArgs> FactorChanged
        {
            add => _parameter.FactorChanged += value;
            remove => _parameter.FactorChanged -= value;
        }

        public event EventHandler<NumberFormatChangedEventArgs> NumberFormatChanged
        {
            add => _parameter.NumberFormatChanged += value;
            remove => _parameter.NumberFormatChanged -= value;
        }

        public event EventHandler<LimiterChangedEventArgs> LimiterChanged
        {
            add => _parameter.LimiterChanged += value;
            remove => _parameter.LimiterChanged -= value;
        }

        public event EventHandler<OffsetChangedEventArgs> OffsetChanged
        {
            add => _parameter.OffsetChanged += value;
            remove => _parameter.OffsetChanged -= value;
        }

        #endregion

        #region Public properties

        public bool IsDeviceAssigned => _parameter.IsDeviceAssigned;

        public VariableState VariableState => _parameter.VariableState;

        public ulong CyclicUpdateTimeMs => _parameter.CyclicUpdateTimeMs;

        public IList<IDeviceParameter> DependentParameters => _parameter.DependentParameters;

        /// <summary>
        /// A parameter that no device variable holds (a virtual one) is not persistent.
        /// </summary>
        public bool IsPersistent => (_parameter as LongParameter)?.IsPersistent ?? false;

        /// <summary>
        /// ValueItems and the three Actual* members below all read from the wrapped parameter, so
        /// the reported device state is the one it tracks.
        /// </summary>
        public List<SingleValueBase> ValueItems => _parameter.ValueItems;

        public DeviceState ActualDeviceState => _parameter.ActualDeviceState;

        public string ActualStateTitle => _parameter.ActualStateTitle;

        public System.Enum ActualStateFlag => _parameter.ActualStateFlag;

        #endregion

        #region IDeviceParameter<long> implementations

        public object ValueObject
        {
            get => _parameter.ValueObject;
            set => _parameter.ValueObject = value;
        }

        /// <summary>
        /// Virtual, so a subclass can override it. ValueObject above forwards to the wrapped
        /// parameter directly and so bypasses any such override.
        /// </summary>
        public virtual long Value
        {
            get => _parameter.Value;
            set => _parameter.Value = value;
        }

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

        #endregion

        #region INumericParameter implementations

        /// <summary>
        /// Factor and Offset are doubles applied by the wrapped parameter. This class does no
        /// arithmetic, so ScaledValue below is whatever the wrapped parameter computes from them.
        /// </summary>
        public double Factor
        {
            get => _parameter.Factor;
            set => _parameter.Factor = value;
        }

        public Unit Unit
        {
            get => _parameter.Unit;
            set => _parameter.Unit = value;
        }

        public NumberFormat NumberFormat
        {
            get => _parameter.NumberFormat;
            set => _parameter.NumberFormat = value;
        }

        public INumberFormatProvidingParameter NumberFormatProvidingParameter
        {
            get => _parameter.NumberFormatProvidingParameter;
            set => _parameter.NumberFormatProvidingParameter = value;
        }

        /// <summary>
        /// Limiter and the five provider parameters are stored on the wrapped instance, so setting
        /// one here changes it for every holder of that instance.
        /// </summary>
        public INumericLimiter Limiter
        {
            get => _parameter.Limiter;
            set => _parameter.Limiter = value;
        }

        public IFactorProvidingParameter FactorProvidingParameter
        {
            get => _parameter.FactorProvidingParameter;
            set => _parameter.FactorProvidingParameter = value;
        }

        public IUnitProvidingParameter UnitProvidingParameter
        {
            get => _parameter.UnitProvidingParameter;
            set => _parameter.UnitProvidingParameter = value;
        }

        public double Offset
        {
            get => _parameter.Offset;
            set => _parameter.Offset = value;
        }

        public IOffsetProvidingParameter OffsetProvidingParameter
        {
            get => _parameter.OffsetProvidingParameter;
            set => _parameter.OffsetProvidingParameter = value;
        }

        public ILimiterProvidingParameter LimiterProvidingParameter
        {
            get => _parameter.LimiterProvidingParameter;
            set => _parameter.LimiterProvidingParameter = value;
        }

        public double ScaledValue
        {
            get => _parameter.ScaledValue;
            set => _parameter.ScaledValue = value;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Virtual so a subclass can free its own resources. An override that skips the base call
        /// leaves the wrapped parameter undisposed.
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
        /// Forwards to the wrapped parameter's UpdateIfDynamicOrNotInSync rather than its
        /// UpdateIfNecessary, so this call and UpdateIfDynamicOrNotInSync below have the same
        /// effect.
        /// </summary>
        public void UpdateIfNecessary()
        {
            _parameter.UpdateIfDynamicOrNotInSync();
        }

        public void ForceUpdate()
        {
            _parameter.ForceUpdate();
        }

        #endregion

        #region ISyncable implementations

        /// <summary>
        /// The sync engine and any cyclic update it drives belong to the wrapped parameter;
        /// StopCyclicUpdate here stops them for every holder of that instance.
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

        #region IHaveDeviceStates implementations

        /// <summary>
        /// For all the state members, including the states passed to AddState, the active flag and
        /// the default state, this class only forwards queries and changes to the wrapped
        /// parameter.
        /// </summary>
        public IEnumerable<DeviceState> EnumDeviceStates()
        {
            return _parameter.EnumDeviceStates();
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
        /// params lets callers pass any number of flags, or none. The array is handed on unchanged,
        /// and the wrapped parameter decides the result.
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

        public void AddState(DeviceState deviceState)
        {
            _parameter.AddState(deviceState);
        }

        #endregion
    

        #region Device parameter options

        /// <summary>
        /// AddDependentHistogramBinIntervals below adds to the wrapped parameter, which is also
        /// where this list is read from.
        /// </summary>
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
        /// Overload with an explicit period in milliseconds, as opposed to the parameterless
        /// StartCyclicUpdate above.
        /// </summary>
        public void StartCyclicUpdate(ulong cyclicUpdateTimeMs) => _parameter.StartCyclicUpdate(cyclicUpdateTimeMs);

        public void UpdateIfDynamicOrNotInSync() => _parameter.UpdateIfDynamicOrNotInSync();

        public void UpdateIfErrorOrUnread() => _parameter.UpdateIfErrorOrUnread();

        #endregion
    }
}
