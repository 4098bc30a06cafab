/*
 * Wraps one calculated parameter and exposes it as an IDeviceParameter with source parameters,
 * passing every property, event and method through to it. The wrapped parameter owns the source
 * list, the dependent lists, the title and the events, and the decorator only reads or writes
 * through the Parameter reference. With the shown CalculatedParameterBase, a change of a source
 * raises ValueChanged on the wrapped parameter, and that event reaches handlers added through the
 * decorator. Derived decorators look up their inputs with GetSourceParameter or
 * HasSourceParameter, so sources must be added before those lookups run.
 */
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
    /// Shared base of the typed calculated parameters: forwards every member to the one wrapped
    /// calculated parameter, which owns all state. Derived types set its calculation functions and
    /// read their sources through GetSourceParameter.
    /// </summary>
    public abstract class CalculatedParameterDecoratorBase<TParameter> : IDeviceParameter, IHaveSourceParameters
        where TParameter : CalculatedParameterBase
    {
        #region Ctor

        protected CalculatedParameterDecoratorBase(TParameter parameter)
        {
            // A null parameter is rejected at once, so every forwarding member below can use
            // Parameter without a null check.
            Parameter = parameter ?? throw new ArgumentNullException(nameof(parameter));
        }

        #endregion

        #region Events

        /// <summary>
        /// With the shown base OnValueChanged, the sender that handlers receive is the wrapped
        /// parameter, not this decorator.
        /// </summary>
        public event EventHandler<ValueChangedEventArgs<object>> ValueChanged
        {
            add => Parameter.ValueChanged += value;
            remove => Parameter.ValueChanged -= value;
        }

        public event EventHandler<IVariableState> VariableStateChanged
        {
            add => Parameter.VariableStateChanged += value;
            remove => Parameter.VariableStateChanged -= value;
        }

        #endregion

        #region Properties

        public IEnumerable<IDeviceParameter> SourceParameters => Parameter.SourceParameters;

        /// <summary>
        /// With the shown base and no GetVariableStateFunc set, this is Error when any source is in
        /// error and SyncWithDevice otherwise, including when there are no sources at all.
        /// </summary>
        public VariableState VariableState => Parameter.VariableState;

        public object ValueObject
        {
            get => Parameter.ValueObject;
            set => Parameter.ValueObject = value;
        }

        public string Title
        {
            get => Parameter.Title;
            set => Parameter.Title = value;
        }

        public string TitleToolTip
        {
            get => Parameter.TitleToolTip;
            set => Parameter.TitleToolTip = value;
        }

        public bool IsDeviceAssigned => Parameter.IsDeviceAssigned;

        public ulong CyclicUpdateTimeMs => Parameter.CyclicUpdateTimeMs;

        /// <summary>
        /// Returns the wrapped parameter's own list, so items added here or through
        /// AddDependentParameter are the same ones the wrapped parameter force-updates after a
        /// value was handed to its sources.
        /// </summary>
        public IList<IDeviceParameter> DependentParameters => Parameter.DependentParameters;

        public IList<IHistogramBinIntervals> DependentHistogramBinIntervals => Parameter.DependentHistogramBinIntervals;

        public bool WriteUnchangedValues
        {
            get => Parameter.WriteUnchangedValues;
            set => Parameter.WriteUnchangedValues = value;
        }

        public IVariableDecoratorFactory VariableDecoratorFactory
        {
            get => Parameter.VariableDecoratorFactory;
            set => Parameter.VariableDecoratorFactory = value;
        }

        /// <summary>
        /// The wrapped parameter, whose calculation functions the derived type sets.
        /// </summary>
        protected TParameter Parameter { get; }

        #endregion

        #region Methods

        /// <summary>
        /// With the shown base, a null parameter throws ArgumentNullException and a source that is
        /// already present is ignored, so each source is subscribed only once.
        /// </summary>
        public void AddSourceParameter(IDeviceParameter parameter) => Parameter.AddSourceParameter(parameter);

        public void AddDependentParameter(IDeviceParameter parameter) => Parameter.AddDependentParameter(parameter);

        public void AddDependentHistogramBinIntervals(IHistogramBinIntervals histogramBinIntervals) => Parameter.AddDependentHistogramBinIntervals(histogramBinIntervals);

        public void AssignDevice(ISensor sensor) => Parameter.AssignDevice(sensor);

        public void UnAssignDevice() => Parameter.UnAssignDevice();

        public void SetSyncEngine(IVariableSyncEngine syncEngine) => Parameter.SetSyncEngine(syncEngine);

        public void StartCyclicUpdate() => Parameter.StartCyclicUpdate();

        public void StartCyclicUpdate(ulong cyclicUpdateTimeMs) => Parameter.StartCyclicUpdate(cyclicUpdateTimeMs);

        public void StopCyclicUpdate() => Parameter.StopCyclicUpdate();

        /// <summary>
        /// With the shown base, each source is force-updated in turn; the calculated value then
        /// follows through the sources' ValueChanged events.
        /// </summary>
        public void ForceUpdate() => Parameter.ForceUpdate();

        public void UpdateIfDynamicOrNotInSync() => Parameter.UpdateIfDynamicOrNotInSync();

        public void UpdateIfErrorOrUnread() => Parameter.UpdateIfErrorOrUnread();

        /// <summary>
        /// With the shown base, this unsubscribes from all sources and clears the list, after which
        /// GetSourceParameter throws for any type.
        /// </summary>
        public void Dispose() => Parameter.Dispose();

        /// <summary>
        /// The first source of type T; throws when the builder added none.
        /// </summary>
        protected T GetSourceParameter<T>() where T : IDeviceParameter
        {
            // OfType keeps the order in which sources were added: with a float source F added
            // before a long source L, asking for ILongParameter returns L, and if two sources
            // match, the one added first wins.
            return Parameter.SourceParameters.OfType<T>().FirstOrDefault()
                   ?? throw new InvalidOperationException($"{GetType().Name} has no source parameter of type {typeof(T).Name}");
        }

        /// <summary>
        /// Whether the builder added a source of type T.
        /// </summary>
        protected bool HasSourceParameter<T>() where T : IDeviceParameter
        {
            // Lets a derived type treat a source as optional and check for it before calling
            // GetSourceParameter, which would throw.
            return Parameter.SourceParameters.OfType<T>().Any();
        }

        #endregion
    }
}
