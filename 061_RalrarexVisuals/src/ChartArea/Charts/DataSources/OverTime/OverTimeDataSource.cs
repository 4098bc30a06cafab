/*
 * Turns device readings into timestamped chart samples raised through DataAdded, in one of three
 * modes chosen by the constructor. A numeric or state signal pushes samples through its Signaled
 * event. A numeric parameter is polled by a Pulse. A state parameter's active states decide which
 * registered dependent parameters and signals feed the chart. In that last mode each ValueChanged
 * of the state parameter reevaluates every dependent signal subscription first and then picks the
 * parameter to poll. Dispose stops the Pulse and removes the handlers this class attached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.Utils;

namespace Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime
{
    public class OverTimeDataSource : IOverTimeDataSource
    {
        /// <summary>
        /// Multiplies numeric signal values and polled parameter values; state signal samples are
        /// never scaled.
        /// </summary>
        private readonly double _factor;
        private readonly IDevicePdiSignal _mdcIndependentSignal;
        /// <summary>
        /// Maps each dependent parameter to the source states under which it is polled; a parameter
        /// qualifies when any one of its states is active.
        /// </summary>
        private readonly Dictionary<INumericParameter, IEnumerable<Enum>> _mdcDependentParameters = new Dictionary<INumericParameter, IEnumerable<Enum>>();
        /// <summary>
        /// Maps each dependent signal to the source states under which its Signaled event is
        /// subscribed, using the same any-state rule.
        /// </summary>
        private readonly Dictionary<IDevicePdiSignal, IEnumerable<Enum>> _mdcDependentSignals = new Dictionary<IDevicePdiSignal, IEnumerable<Enum>>();
        private readonly IStateParameter _mdcSourceParameter;

        /// <summary>
        /// Parameter read on each Pulse tick; it keeps the last matched parameter even while the
        /// Pulse is stopped.
        /// </summary>
        private INumericParameter _activeParameter;
        private Pulse _refreshTriggerForParameter;
        /// <summary>
        /// Starts at TimeSpan.Zero, and the state-parameter mode keeps it there until a dependent
        /// parameter matches or the source changes while dependent signals are registered.
        /// </summary>
        private TimeSpan _samplingInterval;

        /// <summary>
        /// Signal mode subscribes at once and throws ArgumentOutOfRangeException unless the signal
        /// is numeric or state.
        /// </summary>
        public OverTimeDataSource(IDevicePdiSignal signal, double factor = 1.0)
        {
            _mdcIndependentSignal = signal;
            _factor = factor;

            // Going from zero to 100 ms raises SamplingIntervalChanged, but no handler can be
            // attached yet inside the constructor.
            SamplingInterval = TimeSpan.FromMilliseconds(100);
            RegisterOnSignaledEventOf(_mdcIndependentSignal);
        }

        /// <summary>
        /// Polling mode: the Pulse must exist before SetActiveParameterAndStartRefreshTrigger
        /// starts it.
        /// </summary>
        public OverTimeDataSource(INumericParameter mdcIndependentParameter, double factor = 1.0)
        {
            _factor = factor;

            InitializeRefreshTriggerForParameters();
            SetActiveParameterAndStartRefreshTrigger(mdcIndependentParameter);
        }

        /// <summary>
        /// Source mode produces no data until dependent parameters or signals are added.
        /// </summary>
        public OverTimeDataSource(IStateParameter mdcSourceParameter, double factor = 1.0)
        {
            _mdcSourceParameter = mdcSourceParameter;
            _factor = factor;

            _mdcSourceParameter.ValueChanged += MdcSourceParameter_ValueChanged;
        }

        public event EventHandler<SamplingIntervalChangedEventArgs> SamplingIntervalChanged;
        public event DataAddedHandler DataAdded;

        public bool InvertSignalState { get; set; }

        public TimeSpan SamplingInterval
        {
            get => _samplingInterval;

            private set
            {
                // Only a real change raises the event, so setting 100 ms again while it is 100 ms
                // stays silent.
                if (_samplingInterval == value) return;

                _samplingInterval = value;

                SamplingIntervalChanged?.Invoke(this, new SamplingIntervalChangedEventArgs(_samplingInterval));
            }
        }

        public void Dispose()
        {
            // The Pulse is null in signal mode and in source mode when no dependent parameter was
            // added.
            _refreshTriggerForParameter?.Dispose();

            if (_mdcIndependentSignal != null)
            {
                DeRegisterSignaledEventOf(_mdcIndependentSignal);
            }

            foreach (var signal in _mdcDependentSignals.Select(mdcDependentSignal => mdcDependentSignal.Key))
            {
                DeRegisterSignaledEventOf(signal);
            }

            if (_mdcSourceParameter != null)
            {
                _mdcSourceParameter.ValueChanged -= MdcSourceParameter_ValueChanged;
            }
        }

        /// <summary>
        /// Needs the state-parameter constructor, otherwise it throws; Dictionary.Add throws
        /// ArgumentException when the same parameter is added twice. The Pulse is created on the
        /// first dependent parameter, and the active parameter is chosen right away against the
        /// current source state.
        /// </summary>
        public void AddMdcDependentDataSourceParameter(INumericParameter parameter, Enum requiredMdcSourceState)
        {
            if (_mdcSourceParameter == null) throw new ArgumentNullException(nameof(_mdcSourceParameter));

            _mdcDependentParameters.Add(parameter, new List<Enum> {requiredMdcSourceState});

            if (_refreshTriggerForParameter == null)
            {
                InitializeRefreshTriggerForParameters();
            }

            UpdateActiveMdcDependentParameter();
        }

        public void AddMdcDependentDataSourceParameter(INumericParameter parameter, IEnumerable<Enum> requiredMdcSourceStates)
        {
            if (_mdcSourceParameter == null) throw new ArgumentNullException(nameof(_mdcSourceParameter));

            _mdcDependentParameters.Add(parameter, requiredMdcSourceStates);

            if (_refreshTriggerForParameter == null)
            {
                InitializeRefreshTriggerForParameters();
            }

            UpdateActiveMdcDependentParameter();
        }

        public void AddMdcDependentDataSourceSignal(IDevicePdiSignal signal, Enum requiredMdcSourceState)
        {
            AssignMdcDependentSignal(signal, new List<Enum> { requiredMdcSourceState });
        }

        public void AddMdcDependentDataSourceSignal(IDevicePdiSignal signal, IEnumerable<Enum> requiredMdcSourceStates)
        {
            AssignMdcDependentSignal(signal, requiredMdcSourceStates);
        }

        private void InitializeRefreshTriggerForParameters()
        {
            // The Pulse calls ReadDataFromActiveParameter; only
            // SetActiveParameterAndStartRefreshTrigger starts it.
            _refreshTriggerForParameter = new Pulse(100, ReadDataFromActiveParameter);
        }

        private void SetActiveParameterAndStartRefreshTrigger(INumericParameter parameter)
        {
            // For example, CyclicUpdateTimeMs 250 gives a 250 ms interval, which raises
            // SamplingIntervalChanged if the interval was different before.
            SamplingInterval = TimeSpan.FromMilliseconds(parameter.CyclicUpdateTimeMs);

            _activeParameter = parameter;
            _refreshTriggerForParameter.Start();
        }

        private void UpdateActiveMdcDependentParameter()
        {
            // Stopping first leaves the Pulse stopped when no parameter's states are active. When
            // several match, each is started in turn, and the last one in dictionary enumeration
            // order stays active.
            _refreshTriggerForParameter.Stop();
            foreach (var dependentAssignment in _mdcDependentParameters)
            {
                var mdcDependentParameter = dependentAssignment.Key;

                if (dependentAssignment.Value.Any(requiredState => _mdcSourceParameter.IsStateActive(requiredState)))
                {
                    SetActiveParameterAndStartRefreshTrigger(mdcDependentParameter);
                }
            }
        }

        private void ReadDataFromActiveParameter(DateTime dt)
        {
            // Ignores ticks that arrive before any parameter has been set.
            if (_activeParameter == null) return;

            var newSample = Convert.ToDouble(_activeParameter.ValueObject) * _factor;

            DataAdded?.Invoke(this, new List<OverTimeGraphData>{new OverTimeGraphData(DateTime.Now, newSample)});
        }

        private void RegisterOnSignaledEventOf(IDevicePdiSignal deviceSignal)
        {
            // The numeric case is checked before the state case. Any other signal kind throws, and
            // because Dispose goes through DeRegisterSignaledEventOf, it throws there too.
            switch (deviceSignal)
            {
                case INumericSignal numericSignal:
                    numericSignal.Signaled += NumericMdcIndependentSignal_Signaled;
                    break;

                case IStateSignal stateSignal:
                    stateSignal.Signaled += StateMdcIndependentSignal_Signaled;
                    break;

                default:
                    throw new ArgumentOutOfRangeException(nameof(deviceSignal));
            }
        }

        private void DeRegisterSignaledEventOf(IDevicePdiSignal deviceSignal)
        {
            switch (deviceSignal)
            {
                case INumericSignal numericSignal:
                    numericSignal.Signaled -= NumericMdcIndependentSignal_Signaled;
                    break;

                case IStateSignal stateSignal:
                    stateSignal.Signaled -= StateMdcIndependentSignal_Signaled;
                    break;

                default:
                    throw new ArgumentOutOfRangeException(nameof(deviceSignal));
            }
        }

        private void AssignMdcDependentSignal(IDevicePdiSignal deviceSignal, IEnumerable<Enum> requiredMdcSourceStates)
        {
            if (_mdcSourceParameter == null) throw new ArgumentNullException(nameof(_mdcSourceParameter));

            // The signal is subscribed immediately if one of its states is already active.
            _mdcDependentSignals.Add(deviceSignal, requiredMdcSourceStates);

            UpdateMdcDependentSignalSubscriptionFor(deviceSignal, requiredMdcSourceStates);
        }

        private void UpdateMdcDependentSignalSubscriptions()
        {
            // Each source change with dependent signals registered resets the interval to 100 ms.
            SamplingInterval = TimeSpan.FromMilliseconds(100);

            foreach (var dependentAssignment in _mdcDependentSignals)
            {
                var mdcDependentSignal = dependentAssignment.Key;
                var mdcDependentSourceStates = dependentAssignment.Value;

                UpdateMdcDependentSignalSubscriptionFor(mdcDependentSignal, mdcDependentSourceStates);
            }
        }

        private void UpdateMdcDependentSignalSubscriptionFor(IDevicePdiSignal signal, IEnumerable<Enum> requiredStates)
        {
            // Unsubscribing before subscribing means a state that stays active across changes
            // re-adds the handler instead of adding a second copy, as long as the event removes
            // handlers the standard way.
            if (requiredStates.Any(requiredState => _mdcSourceParameter.IsStateActive(requiredState)))
            {
                DeRegisterSignaledEventOf(signal);
                RegisterOnSignaledEventOf(signal);
            }
            else
            {
                DeRegisterSignaledEventOf(signal);
            }
        }

        private void StateMdcIndependentSignal_Signaled(object sender, StateSignaledEventArgs e)
        {
            // Inversion maps 1 to 0 and any other value to 1, so both 0 and 2 become 1; without
            // inversion the raw value passes through unscaled.
            var sampleValue = InvertSignalState ? (e.Value == 1 ? 0 : 1) : e.Value;

            DataAdded?.Invoke(this, new List<OverTimeGraphData>{new OverTimeGraphData(e.AcquisitionTime, sampleValue)});
        }

        private void NumericMdcIndependentSignal_Signaled(object sender, NumericSignaledEventArgs e)
        {
            DataAdded?.Invoke(this, new List<OverTimeGraphData>{new OverTimeGraphData(e.AcquisitionTime, e.Value * _factor)});
        }

        private void MdcSourceParameter_ValueChanged(object sender, Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangedEventArgs<object> e)
        {
            // Signals are reevaluated before parameters, so a matching dependent parameter's cycle
            // time overrides the 100 ms reset when both kinds are registered.
            if (_mdcDependentSignals.Any())
            {
                UpdateMdcDependentSignalSubscriptions();
            }

            if (_mdcDependentParameters.Any())
            {
                UpdateActiveMdcDependentParameter();
            }
        }
    }
}
