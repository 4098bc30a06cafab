/*
 * Presents an OctetStringParameter as an IOctetStringParameter by forwarding each member to it,
 * holding only the reference given to the constructor. Events, lists and settings live on the
 * wrapped parameter, so a handler, dependent parameter or option added here is the same one the
 * wrapped parameter uses. Reads and writes of Value pass straight through, so the wrapped
 * parameter's rule of writing only differing arrays applies unchanged.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.IoLink.Variables;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Wrappers;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.OctetString
{
    /// <summary>
    /// Forwards every member to the wrapped OctetStringParameter, the concrete type the
    /// constructor accepts.
    /// </summary>
    public class OctetStringParameterDecoratorBase : IOctetStringParameter
    {
        /// <summary>
        /// The single object that all members delegate to; it is set once in the constructor and
        /// never replaced.
        /// </summary>
        private readonly OctetStringParameter _parameter;

        public OctetStringParameterDecoratorBase(OctetStringParameter parameter)
        {
            _parameter = parameter;
        }

        /// <summary>
        /// Implemented explicitly, so handlers can only be added through a reference typed as
        /// IDeviceParameter or an interface derived from it; each handler is kept on the wrapped
        /// parameter.
        /// </summary>
        event EventHandler<ValueChangedEventArgs<object>> IDeviceParameter.ValueChanged
        {
            add => _parameter.ValueChanged += value;
            remove => _parameter.ValueChanged -= value;
        }

        public event EventHandler<IVariableState> VariableStateChanged
        {
            add => _parameter.VariableStateChanged += value;
            remove => _parameter.VariableStateChanged -= value;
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

        public bool IsDeviceAssigned => _parameter.IsDeviceAssigned;
        /// <summary>
        /// Returns the wrapped parameter's list itself, so changes made through it are seen by both
        /// objects.
        /// </summary>
        public IList<IDeviceParameter> DependentParameters => _parameter.DependentParameters;
        public bool IsPersistent => _parameter.IsPersistent;

        public object ValueObject
        {
            get => _parameter.ValueObject;
            set => _parameter.ValueObject = value;
        }

        public VariableState VariableState => _parameter.VariableState;
        public ulong CyclicUpdateTimeMs => _parameter.CyclicUpdateTimeMs;

        public byte[] Value
        {
            get => _parameter.Value;
            // Goes through the wrapped setter, so an array equal to the device's is not written,
            // and a differing one is passed to WriteToDevice.
            set => _parameter.Value = value;
        }

        public void AssignDevice(Devices.ISensor sensor)
        {
            _parameter.AssignDevice(sensor);
        }

        public void UnAssignDevice()
        {
            _parameter.UnAssignDevice();
        }

        public void Dispose()
        {
            _parameter.Dispose();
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
    

        #region Device parameter options

        /// <summary>
        /// Returns the wrapped parameter's own list, like DependentParameters.
        /// </summary>
        public IList<IHistogramBinIntervals> DependentHistogramBinIntervals => _parameter.DependentHistogramBinIntervals;

        /// <summary>
        /// The flag lives only on the wrapped parameter; the decorator keeps no copy.
        /// </summary>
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

        /// <summary>
        /// Forwarded unchanged, so any check for duplicates is left to the wrapped parameter.
        /// </summary>
        public void AddDependentHistogramBinIntervals(IHistogramBinIntervals histogramBinIntervals) => _parameter.AddDependentHistogramBinIntervals(histogramBinIntervals);

        public void StartCyclicUpdate(ulong cyclicUpdateTimeMs) => _parameter.StartCyclicUpdate(cyclicUpdateTimeMs);

        public void UpdateIfDynamicOrNotInSync() => _parameter.UpdateIfDynamicOrNotInSync();

        public void UpdateIfErrorOrUnread() => _parameter.UpdateIfErrorOrUnread();

        #endregion
    }
}
