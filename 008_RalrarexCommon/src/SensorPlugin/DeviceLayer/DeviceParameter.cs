/*
 * Base for parameters that bind one device variable, found by id and sub-index, and keep it in
 * step with the device. AssignDevice looks up the variable and may wrap it. It then lets the
 * subclass check its type, raises ValueChanged once with the current value, and listens to the
 * variable's PropertyChanged. Reads and cyclic polling go through an IVariableSyncEngine that must
 * first be set with SetSyncEngine. Subclass writes go through WriteToDevice, which also forces
 * dependent parameters and histogram bin intervals to re-read. Dispose stops polling and releases
 * the variable.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.IoLink.Variables;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Logging;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using ValueChangedEventArgs = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangedEventArgs<object>;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Wrappers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Exceptions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer
{
    public abstract class DeviceParameter<TSensorVariable> : IDeviceParameter where TSensorVariable : class, ISensorVariable
    {
        private static readonly ILogger Logger = Logger<DeviceParameter<TSensorVariable>>.Create();
        /// <summary>
        /// Null until SetSyncEngine is called; until then each update method logs and does nothing.
        /// </summary>
        private IVariableSyncEngine _syncEngine;
        /// <summary>
        /// Token from the last StartCyclicUpdate, needed to stop that polling.
        /// </summary>
        private IUpdateToken _updateToken;

        protected DeviceParameter(string variableId, int subIndex)
        {
            VariableId = variableId;
            SubIndex = subIndex;
        }

        protected DeviceParameter(string variableId, int subIndex, ulong cyclicUpdateTimeMs)
        {
            VariableId = variableId;
            SubIndex = subIndex;
            CyclicUpdateTimeMs = cyclicUpdateTimeMs;
        }

        public event EventHandler<IVariableState> VariableStateChanged;
        public event EventHandler<ValueChangedEventArgs> ValueChanged;

        public int SubIndex { get; }
        public string VariableId { get; }
        public VariableState VariableState => GetVariableState();
        public ulong CyclicUpdateTimeMs { get; private set; }
        public bool IsPersistent { get; private set; }
        public bool IsDeviceAssigned { get; private set; }
        /// <summary>
        /// Unlike the histogram list, this list has a public setter and can be replaced wholesale;
        /// AddDependentParameter then adds to the replacement.
        /// </summary>
        public IList<IDeviceParameter> DependentParameters { get; set; } = new List<IDeviceParameter>();
        public IList<IHistogramBinIntervals> DependentHistogramBinIntervals { get; } = new List<IHistogramBinIntervals>();
        /// <summary>
        /// When set, values are written to the device even if they equal the stored value.
        /// </summary>
        public bool WriteUnchangedValues { get; set; }
        /// <summary>
        /// When set, the variable taken from the device is wrapped by it on AssignDevice.
        /// </summary>
        public IVariableDecoratorFactory VariableDecoratorFactory { get; set; }
        /// <summary>
        /// When VariableDecoratorFactory is set, this may be the decorator rather than the sensor's
        /// own variable.
        /// </summary>
        protected TSensorVariable Variable { get; private set; }

        public abstract object ValueObject { get; set; }
        public string Title { get; set; }
        public string TitleToolTip { get; set; }

        public void AddDependentParameter(IDeviceParameter parameter)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException(nameof(parameter));
            }

            // The duplicate check keeps each dependent to one ForceUpdate per write.
            if (DependentParameters.Contains(parameter))
            {
                return;
            }

            DependentParameters.Add(parameter);
        }

        public void AddDependentHistogramBinIntervals(IHistogramBinIntervals histogramBinIntervals)
        {
            if (histogramBinIntervals == null)
            {
                throw new ArgumentNullException(nameof(histogramBinIntervals));
            }

            if (!DependentHistogramBinIntervals.Contains(histogramBinIntervals))
            {
                DependentHistogramBinIntervals.Add(histogramBinIntervals);
            }
        }

        /// <summary>
        /// The sync engine reads the value when it changes on the device by itself (dynamic) or is
        /// not yet in sync with the device.
        /// </summary>
        public void UpdateIfDynamicOrNotInSync()
        {
            // Behaves the same as UpdateIfNecessary: both ask the engine for
            // UpdateIfDynamicOrNotInSync.
            UpdateIfNecessary();
        }

        /// <summary>
        /// The sync engine reads the value when the last access failed, the device does not support
        /// it or it was never read.
        /// </summary>
        public void UpdateIfErrorOrUnread()
        {
            // A missing engine or variable is logged, not thrown, so a refresh loop over
            // dependents keeps going past an unbound one.
            if (_syncEngine == null || Variable == null)
            {
                Logger.Error("Parameter (resp. Variable) could not be updated. SyncEngine or Variable not instanced.");
                return;
            }

            try
            {
                // Engine exceptions are logged through the user-facing logger instead of
                // propagating.
                _syncEngine.UpdateIfErrorOrUnread(Variable);
            }
            catch (Exception exception)
            {
                Logger.ForUser().Error(exception, $"Error while variable [{VariableId}] was updated.");
            }
        }

        public void UpdateIfNecessary()
        {
            if (_syncEngine == null || Variable == null)
            {
                Logger.Error("Parameter (resp. Variable) could not be updated. SyncEngine or Variable not instanced.");
                return;
            }

            try
            {
                _syncEngine.UpdateIfDynamicOrNotInSync(Variable);
            }
            catch (Exception exception)
            {
                Logger.ForUser().Error(exception, $"Error while variable [{VariableId}] was updated.");
            }
        }

        public void ForceUpdate()
        {
            if (_syncEngine == null || Variable == null)
            {
                Logger.Error("Parameter (resp. Variable) could not be updated. SyncEngine or Variable not instanced.");
                return;
            }

            try
            {
                // Unlike the other two update methods, this asks the engine for an unconditional
                // read.
                _syncEngine.ForceUpdate(Variable);
            }
            catch (Exception exception)
            {
                Logger.ForUser().Error(exception, $"Error while variable [{VariableId}] was updated.");
            }
        }

        public virtual void AssignDevice(Devices.ISensor sensor)
        {
            if (IsDeviceAssigned)
            {
                // Reassigning first detaches the previous variable's handler, so the parameter
                // never listens to two variables.
                UnAssignDevice();
            }

            if (sensor == null)
            {
                // A null sensor leaves the parameter unassigned after that detach, with no
                // exception.
                return;
            }

            Variable = sensor.GetVariable<TSensorVariable>(VariableId, SubIndex);
            if (Variable == null)
            {
                // When the exception leaves, Variable is null and IsDeviceAssigned is false.
                throw new InvalidDeviceModelException($"Variable [{VariableId}:{SubIndex}] not found.");
            }

            if (VariableDecoratorFactory != null)
            {
                // Decoration happens before CheckVariableType, so the decorator itself must pass
                // the subclass's type check.
                Variable = VariableDecoratorFactory.CreateDecorator(Variable);
            }

            // If the check throws, Variable is already set, but IsDeviceAssigned stays false and
            // no handler is attached.
            CheckVariableType(Variable);

            IsDeviceAssigned = true;
            // IsPersistent follows whether the variable is writable.
            IsPersistent = Variable.IsWritable;

            // Raised before subscribing, so listeners get the current value once even if the
            // variable never changes. ValueObject is read through the subclass at this point.
            InvokeValueChangedEvent();

            // Subscribing last means a variable that failed the steps above never has the handler
            // attached.
            Variable.PropertyChanged += VariableOnPropertyChanged;
        }

        public void UnAssignDevice()
        {
            if (Variable != null)
            {
                Variable.PropertyChanged -= VariableOnPropertyChanged;
            }

            Variable = null;
            IsDeviceAssigned = false;
        }

        public virtual void Dispose()
        {
            // The engine is dropped before the variable is released, and after Dispose the update
            // calls only log.
            DisposeSyncEngine();
            UnAssignDevice();
        }

        public void SetSyncEngine(IVariableSyncEngine syncEngine)
        {
            // Null is rejected here, so _syncEngine becomes null again only through Dispose.
            _syncEngine = syncEngine ?? throw new ArgumentNullException(nameof(syncEngine));
        }

        public void StartCyclicUpdate()
        {
            if (Variable == null)
            {
                // Requires a successful AssignDevice first.
                throw new InvalidOperationException("StartCyclicUpdate call with uninitialized [Variable]");
            }

            // Zero means no polling, and the call does nothing. A parameter built with 500 polls
            // every 500 ms.
            if (CyclicUpdateTimeMs != 0)
            {
                _updateToken = _syncEngine.StartCyclicUpdate(Variable, TimeSpan.FromMilliseconds(CyclicUpdateTimeMs));
            }
        }

        /// <summary>
        /// Replaces the interval given at construction and starts the cyclic update with it.
        /// </summary>
        public void StartCyclicUpdate(ulong cyclicUpdateTimeMs)
        {
            // Passing 0 stores 0 and so starts nothing.
            CyclicUpdateTimeMs = cyclicUpdateTimeMs;
            StartCyclicUpdate();
        }

        public void StopCyclicUpdate()
        {
            if (_updateToken == null)
            {
                // Before any start there is no token and nothing to stop.
                return;
            }

            _syncEngine?.StopCyclicUpdate(_updateToken);
        }

        protected abstract string GetValueName();

        /// <summary>
        /// The default accepts any variable; subclasses such as ArrayParameter throw to reject a
        /// type.
        /// </summary>
        protected virtual void CheckVariableType(ISensorVariable variable)
        {
        }

        protected void WriteToDevice()
        {
            // With no variable nothing is written, but dependents are still forced to update.
            Variable?.WriteToDevice();

            UpdateDependentParameters();
        }

        private void InvokeValueChangedEvent()
        {
            ValueChanged?.Invoke(this, new ValueChangedEventArgs(ValueObject));
        }

        private void DisposeSyncEngine()
        {
            StopCyclicUpdate();
            _syncEngine = null;
            _updateToken = null;
        }

        private VariableState GetVariableState()
        {
            // An unassigned variable, or one without a state, reports default(VariableState).
            return Variable?.State?.Type ?? default(VariableState);
        }

        private void VariableOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only changes under the name from GetValueName or under State are forwarded; all
            // other property changes are ignored.
            if (e.PropertyName == GetValueName())
            {
                InvokeValueChangedEvent();
            }
            else if (e.PropertyName == nameof(Variable.State))
            {
                VariableStateChanged?.Invoke(this, Variable.State);
            }
        }

        private void UpdateDependentParameters()
        {
            foreach (var dependentParameter in DependentParameters)
            {
                // Dependent parameters re-read before histogram bin intervals.
                dependentParameter.ForceUpdate();
            }

            foreach (var histogramBinIntervals in DependentHistogramBinIntervals)
            {
                histogramBinIntervals.ForceUpdate();
            }
        }
    }
}
