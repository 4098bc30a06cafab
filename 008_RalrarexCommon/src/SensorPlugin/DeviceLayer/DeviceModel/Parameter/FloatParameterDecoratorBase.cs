/*
 * Gives float-valued device parameters a base class that delegates everything to one wrapped
 * FloatParameter. Derived classes thus inherit the full numeric surface: value and scaled value,
 * factor, offset, unit, number format and limiter. Each of factor, offset, unit, number format and
 * limiter also has a provider-parameter slot. Every event accessor, property and method forwards
 * unchanged, so a subscriber, setter or caller acts on the wrapped instance directly and sees the
 * same state as any other holder of it. Device assignment, synchronisation and cyclic updates
 * follow the wrapped parameter's rules. Only Dispose is virtual, letting a subclass add its own
 * cleanup around releasing the wrapped parameter.
 */
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.IoLink.Variables;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;
using Ralrarex.Common.Utils;
using System;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Wrappers;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float
{
    public abstract class FloatParameterDecoratorBase : IFloatParameter
    {
        #region Private properties

        /// <summary>
        /// Readonly and set once in the constructor; this single instance owns all the state the
        /// decorator reports.
        /// </summary>
        private readonly FloatParameter _parameter;

        #endregion

        #region Ctor

        /// <summary>
        /// The argument is not null-checked; a null one fails later, with a NullReferenceException
        /// on the first forwarded member.
        /// </summary>
        protected FloatParameterDecoratorBase(FloatParameter parameter)
        {
            this._parameter = parameter;
        }

        #endregion

        #region Events

        /// <summary>
        /// Each of the seven events below keeps its handlers on the wrapped parameter through these
        /// add and remove accessors; the decorator stores none itself.
        /// </summary>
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

        public ulong CyclicUpdateTimeMs => _parameter.CyclicUpdateTimeMs;

        public IList<IDeviceParameter> DependentParameters => _parameter.DependentParameters;

        public bool IsPersistent => _parameter.IsPersistent;

        public VariableState VariableState => _parameter.VariableState;

        public bool IsDeviceAssigned => _parameter.IsDeviceAssigned;

        public object ValueObject
        {
            get => _parameter.ValueObject;
            set => _parameter.ValueObject = value;
        }

        /// <summary>
        /// Typed access to the wrapped value; ValueObject above forwards the untyped form to the
        /// same parameter.
        /// </summary>
        public float Value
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

        /// <summary>
        /// Factor and Offset are doubles even though the raw value is a float. How they combine
        /// with Value into ScaledValue is decided by the wrapped parameter, not here.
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

        /// <summary>
        /// Setting a provider parameter replaces it on the wrapped parameter. Any effect on the
        /// matching plain property, such as NumberFormat, comes from there, not from this class.
        /// </summary>
        public INumberFormatProvidingParameter NumberFormatProvidingParameter
        {
            get => _parameter.NumberFormatProvidingParameter;
            set => _parameter.NumberFormatProvidingParameter = value;
        }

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

        /// <summary>
        /// Reads and writes go to the wrapped parameter's ScaledValue, so the conversion to and
        /// from the raw float Value happens there.
        /// </summary>
        public double ScaledValue
        {
            get => _parameter.ScaledValue;
            set => _parameter.ScaledValue = value;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Virtual so a derived parameter can release its own resources. An override that skips the
        /// base call leaves the wrapped parameter undisposed.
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

        /// <summary>
        /// Forwards to the wrapped parameter's own UpdateIfNecessary, whereas the long decorator
        /// base maps this call to UpdateIfDynamicOrNotInSync.
        /// </summary>
        public void UpdateIfNecessary()
        {
            _parameter.UpdateIfNecessary();
        }

        public void ForceUpdate()
        {
            _parameter.ForceUpdate();
        }

        public void AssignDevice(Devices.ISensor sensor)
        {
            _parameter.AssignDevice(sensor);
        }

        #endregion

        #region ISyncable implementations

        /// <summary>
        /// The sync engine and the cyclic update it drives belong to the wrapped parameter, so
        /// stopping updates here stops them for every holder of that instance.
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
        /// Overload with an explicit period in milliseconds; CyclicUpdateTimeMs then reports
        /// whatever period the wrapped parameter holds.
        /// </summary>
        public void StartCyclicUpdate(ulong cyclicUpdateTimeMs) => _parameter.StartCyclicUpdate(cyclicUpdateTimeMs);

        public void UpdateIfDynamicOrNotInSync() => _parameter.UpdateIfDynamicOrNotInSync();

        public void UpdateIfErrorOrUnread() => _parameter.UpdateIfErrorOrUnread();

        #endregion
    }
}
