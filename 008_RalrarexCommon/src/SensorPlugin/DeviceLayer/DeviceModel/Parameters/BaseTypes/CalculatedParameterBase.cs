using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Wrappers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes
{
    /// <summary>
    /// Base of the parameters that no device variable backs: their value is calculated from source
    /// parameters, and writing it is handed back to them. A change of any source reports a value
    /// change here; reading and syncing go to the sources.
    /// </summary>
    public abstract class CalculatedParameterBase : IDeviceParameter, IHaveSourceParameters
    {
        #region Members

        private readonly List<IDeviceParameter> _sourceParameters = new List<IDeviceParameter>();

        #endregion

        #region Events

        public event EventHandler<ValueChangedEventArgs<object>> ValueChanged;

        public event EventHandler<IVariableState> VariableStateChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Sources in the order they were added; the calculation functions get this collection.
        /// </summary>
        public IEnumerable<IDeviceParameter> SourceParameters => _sourceParameters;

        /// <summary>
        /// When null, the state is Error if a source is in error and in sync otherwise.
        /// </summary>
        public Func<ICollection<IDeviceParameter>, VariableState> GetVariableStateFunc { get; set; }

        public VariableState VariableState => GetVariableStateFunc?.Invoke(_sourceParameters)
                                             ?? (_sourceParameters.Any(parameter => parameter.VariableState == VariableState.Error)
                                                 ? VariableState.Error
                                                 : VariableState.SyncWithDevice);

        public abstract object ValueObject { get; set; }

        public string Title { get; set; }

        public string TitleToolTip { get; set; }

        public bool IsDeviceAssigned { get; private set; }

        /// <summary>
        /// Always 0: the sources are updated, not the calculated parameter.
        /// </summary>
        public ulong CyclicUpdateTimeMs => 0;

        public IList<IDeviceParameter> DependentParameters { get; } = new List<IDeviceParameter>();

        public IList<IHistogramBinIntervals> DependentHistogramBinIntervals { get; } = new List<IHistogramBinIntervals>();

        public bool WriteUnchangedValues { get; set; }

        public IVariableDecoratorFactory VariableDecoratorFactory { get; set; }

        /// <summary>
        /// The sources as the calculation functions get them.
        /// </summary>
        protected ICollection<IDeviceParameter> Sources => _sourceParameters;

        #endregion

        #region Methods

        public void AddSourceParameter(IDeviceParameter parameter)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException(nameof(parameter));
            }

            if (_sourceParameters.Contains(parameter))
            {
                return;
            }

            _sourceParameters.Add(parameter);
            parameter.ValueChanged += SourceParameter_ValueChanged;
            parameter.VariableStateChanged += SourceParameter_VariableStateChanged;
        }

        public void AddDependentParameter(IDeviceParameter parameter)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException(nameof(parameter));
            }

            if (!DependentParameters.Contains(parameter))
            {
                DependentParameters.Add(parameter);
            }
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

        public void AssignDevice(ISensor sensor)
        {
            IsDeviceAssigned = sensor != null;
        }

        public void UnAssignDevice()
        {
            IsDeviceAssigned = false;
        }

        public void SetSyncEngine(IVariableSyncEngine syncEngine)
        {
        }

        public void StartCyclicUpdate()
        {
        }

        public void StartCyclicUpdate(ulong cyclicUpdateTimeMs)
        {
        }

        public void StopCyclicUpdate()
        {
        }

        public void ForceUpdate()
        {
            foreach (var sourceParameter in _sourceParameters)
            {
                sourceParameter.ForceUpdate();
            }
        }

        public void UpdateIfDynamicOrNotInSync()
        {
            foreach (var sourceParameter in _sourceParameters)
            {
                sourceParameter.UpdateIfDynamicOrNotInSync();
            }
        }

        public void UpdateIfErrorOrUnread()
        {
            foreach (var sourceParameter in _sourceParameters)
            {
                sourceParameter.UpdateIfErrorOrUnread();
            }
        }

        public virtual void Dispose()
        {
            foreach (var sourceParameter in _sourceParameters)
            {
                sourceParameter.ValueChanged -= SourceParameter_ValueChanged;
                sourceParameter.VariableStateChanged -= SourceParameter_VariableStateChanged;
            }

            _sourceParameters.Clear();
        }

        /// <summary>
        /// Raises ValueChanged with the current value; called whenever a source changed.
        /// </summary>
        protected virtual void OnValueChanged()
        {
            ValueChanged?.Invoke(this, new ValueChangedEventArgs<object>(ValueObject));
        }

        /// <summary>
        /// Called after a value was handed to the sources: the dependent parameters read again,
        /// as after a write of a device parameter.
        /// </summary>
        protected void UpdateDependentParameters()
        {
            foreach (var dependentParameter in DependentParameters)
            {
                dependentParameter.ForceUpdate();
            }
        }

        private void SourceParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            OnValueChanged();
        }

        private void SourceParameter_VariableStateChanged(object sender, IVariableState e)
        {
            VariableStateChanged?.Invoke(this, e);
        }

        #endregion
    }
}
