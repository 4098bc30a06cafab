/*
 * Gives concrete boolean parameters a base class that forwards every event, property and method to
 * one wrapped BooleanParameter. The field is readonly, so the wrapped instance is fixed at
 * construction. All state lives in that instance and is shared with anyone else holding it: the
 * value, title, device assignment, sync engine and cyclic updates. Ordering between AssignDevice,
 * SetSyncEngine, the update calls and Dispose follows the wrapped parameter's own rules, because
 * this class adds none.
 */
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.IoLink.Variables;
using Ralrarex.Common.Devices.Variables;
using System;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Wrappers;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean
{
    public abstract class BooleanParameterDecoratorBase : IBooleanParameter
    {
        #region Private properties

        private readonly BooleanParameter _parameter;

        #endregion

        #region Ctor

        /// <summary>
        /// No null check: a null argument is stored, and the first forwarded member then throws a
        /// NullReferenceException.
        /// </summary>
        protected BooleanParameterDecoratorBase(BooleanParameter parameter)
        {
            this._parameter = parameter;
        }

        #endregion

        #region Events

        /// <summary>
        /// Add and remove go straight to the wrapped parameter, so handlers are stored there and
        /// the decorator holds no handler list of its own.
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
        /// ValueObject and Value both forward to the wrapped parameter, which decides how an
        /// untyped object written here is handled.
        /// </summary>
        public object ValueObject
        {
            get => _parameter.ValueObject;
            set => _parameter.ValueObject = value;
        }

        public bool Value
        {
            get => _parameter.Value;
            set => _parameter.Value = value;
        }

        public void AddDependentParameter(IDeviceParameter parameter)
        {
            _parameter.AddDependentParameter(parameter);
        }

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

        public void UnAssignDevice()
        {
            _parameter.UnAssignDevice();
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Not virtual, unlike the float and long decorator bases, so a derived boolean parameter
        /// cannot add cleanup by overriding it. It disposes the wrapped parameter, which every
        /// holder of that instance shares.
        /// </summary>
        public void Dispose()
        {
            _parameter.Dispose();
        }

        #endregion

        #region ISyncable implementations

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
        /// This overload takes an explicit period in milliseconds, whereas the parameterless
        /// StartCyclicUpdate above leaves the period to the wrapped parameter.
        /// </summary>
        public void StartCyclicUpdate(ulong cyclicUpdateTimeMs) => _parameter.StartCyclicUpdate(cyclicUpdateTimeMs);

        public void UpdateIfDynamicOrNotInSync() => _parameter.UpdateIfDynamicOrNotInSync();

        public void UpdateIfErrorOrUnread() => _parameter.UpdateIfErrorOrUnread();

        #endregion
    }
}
