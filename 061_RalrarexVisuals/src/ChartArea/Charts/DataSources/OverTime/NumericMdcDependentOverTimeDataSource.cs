/*
 * Feeds an over-time chart from the registered parameters or signals whose required states are
 * active on a source long parameter. Each value change of the source re-evaluates both groups.
 * Matching signals stay subscribed and forward their samples as they arrive, while signals that no
 * longer match are unsubscribed. For parameters, a shared timer is stopped, the active parameter
 * is reselected, and each tick then emits one point for it. Dispose stops the timer, drops all
 * subscriptions and stops the cyclic updates this class started.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.Utils;

using Timer = Ralrarex.Common.Utils.Timer;
namespace Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;

public class NumericMdcDependentOverTimeDataSource : OverTimeDataSourceBase
{
    private readonly Dictionary<INumericParameter, IEnumerable<Enum>> _mdcDependentParameters = new();
    private readonly Dictionary<INumericSignal, IEnumerable<Enum>> _mdcDependentSignals = new();

    /// <summary>
    /// Records parameters whose cyclic update this class started, so that Dispose can stop them.
    /// </summary>
    private readonly List<INumericParameter> _parametersWithManualUpdateCycle = new();

    private readonly ILongParameter _mdcSourceParameter;

    private readonly Func<ulong, ITimer> _timerFactory;
    private INumericParameter _activeParameter;
    private bool _isDisposed;
    private ITimer _refreshTriggerForParameter;

    public NumericMdcDependentOverTimeDataSource(ILongParameter mdcSourceParameter, Func<ulong, ITimer> timerFactory = null)
    {
        // A null source parameter throws at once. The default factory builds a Timer with the
        // requested interval.
        _mdcSourceParameter = mdcSourceParameter ?? throw new ArgumentNullException(nameof(mdcSourceParameter));
        _timerFactory = timerFactory ?? (interval => new Timer(interval));

        _mdcSourceParameter.ValueChanged += MdcSourceParameter_ValueChanged;
    }

    public override void Dispose()
    {
        _isDisposed = true;

        if (_refreshTriggerForParameter != null)
        {
            _refreshTriggerForParameter.Stop();
            _refreshTriggerForParameter.Elapsed -= RefreshTriggerForParameterOnElapsed;
        }

        _refreshTriggerForParameter?.Dispose();

        foreach (var signal in _mdcDependentSignals.Select(mdcDependentSignal => mdcDependentSignal.Key))
        {
            DeRegisterSignaledEventOf(signal);
        }

        if (_mdcSourceParameter != null)
        {
            _mdcSourceParameter.ValueChanged -= MdcSourceParameter_ValueChanged;
        }

        StopParametersWithManualUpdateCycle();
    }

    public void AddMdcDependentDataSourceParameter(INumericParameter parameter, Enum requiredMdcSourceState)
    {
        AddMdcDependentDataSourceParameter(parameter, new List<Enum> {requiredMdcSourceState});
    }

    public void AddMdcDependentDataSourceParameter(INumericParameter parameter, IEnumerable<Enum> requiredMdcSourceStates)
    {
        // Adding the same parameter twice throws InvalidOperationException.
        if (_mdcDependentParameters.ContainsKey(parameter))
        {
            throw new InvalidOperationException($"{parameter} was already added.");
        }

        _mdcDependentParameters.Add(parameter, requiredMdcSourceStates);

        // The timer is created lazily with the first parameter and then shared by all parameters.
        if (_refreshTriggerForParameter == null)
        {
            InitializeRefreshTriggerForParameters();
        }

        // Evaluates the current source state at once, so a matching parameter starts producing
        // points without waiting for a source change.
        UpdateActiveMdcDependentParameter();
    }

    public void AddMdcDependentDataSourceSignal(INumericSignal signal, Enum requiredMdcSourceState)
    {
        if (_mdcDependentSignals.ContainsKey(signal))
        {
            throw new InvalidOperationException($"{signal} was already added.");
        }

        var requiredStates = new List<Enum> {requiredMdcSourceState};
        _mdcDependentSignals.Add(signal, requiredStates);

        // Subscription is decided against the current source state right away.
        UpdateMdcDependentSignalSubscriptionFor(signal, requiredStates);
    }

    private void InitializeRefreshTriggerForParameters()
    {
        _refreshTriggerForParameter = _timerFactory.Invoke(100);
        _refreshTriggerForParameter.Elapsed += RefreshTriggerForParameterOnElapsed;
    }

    private void SetActiveParameterAndStartRefreshTrigger(INumericParameter parameter)
    {
        // A parameter that is not read cyclically gets a 1000 ms cyclic update started here, so it
        // has fresh values to sample.
        if (parameter.CyclicUpdateTimeMs == 0)
        {
            StartManualUpdateCycle(parameter);
        }

        // The chart's sampling interval follows the active parameter's cycle time.
        SamplingInterval = TimeSpan.FromMilliseconds(parameter.CyclicUpdateTimeMs);

        _activeParameter = parameter;
        _refreshTriggerForParameter.Start();
    }

    private void StartManualUpdateCycle(INumericParameter parameter)
    {
        parameter.StartCyclicUpdate(1000);
        _parametersWithManualUpdateCycle.Add(parameter);
    }

    private void UpdateActiveMdcDependentParameter()
    {
        // Prevents calls after Dispose from touching the stopped and disposed timer.
        if (_isDisposed)
        {
            return;
        }

        // Relies on the timer already existing. Both callers guarantee this: the timer is created
        // with the first parameter, and the value-change handler only gets here when parameters
        // exist.
        _refreshTriggerForParameter.Stop();

        // Every parameter with an active required state is activated in turn, so when several
        // match, the last one the loop reaches stays active. When none match, the timer stays
        // stopped and _activeParameter keeps its previous value.
        foreach (var mdcDependentParameter in _mdcDependentParameters)
        {
            var parameter = mdcDependentParameter.Key;

            if (!mdcDependentParameter.Value.Any(requiredState => _mdcSourceParameter.IsStateActive(requiredState)))
            {
                continue;
            }

            SetActiveParameterAndStartRefreshTrigger(parameter);
        }
    }

    private void RegisterOnSignaledEventOf(INumericSignal signal)
    {
        signal.Signaled += ActiveSignal_Signaled;
    }

    private void DeRegisterSignaledEventOf(INumericSignal signal)
    {
        signal.Signaled -= ActiveSignal_Signaled;
    }

    private void UpdateMdcDependentSignalSubscriptions()
    {
        // Signals use a fixed 100 ms sampling interval.
        SamplingInterval = TimeSpan.FromMilliseconds(100);

        foreach (var mdcDependentSignal in _mdcDependentSignals)
        {
            var signal = mdcDependentSignal.Key;
            var requiredStates = mdcDependentSignal.Value;

            UpdateMdcDependentSignalSubscriptionFor(signal, requiredStates);
        }
    }

    private void UpdateMdcDependentSignalSubscriptionFor(INumericSignal signal, IEnumerable<Enum> requiredStates)
    {
        if (requiredStates.Any(requiredState => _mdcSourceParameter.IsStateActive(requiredState)))
        {
            // Removing before adding keeps exactly one subscription under ordinary event
            // semantics, even when a signal that already matched is re-evaluated.
            DeRegisterSignaledEventOf(signal);
            RegisterOnSignaledEventOf(signal);
            return;
        }

        DeRegisterSignaledEventOf(signal);
    }

    private void RefreshTriggerForParameterOnElapsed(object sender, ElapsedEventArgs e)
    {
        // No point is emitted until some parameter has been activated.
        if (_activeParameter == null)
        {
            return;
        }

        try
        {
            // The handler detaches itself while emitting and reattaches in finally, so a tick
            // raised through Elapsed during emission does not reach it again.
            _refreshTriggerForParameter.Elapsed -= RefreshTriggerForParameterOnElapsed;

            RaiseDataAddedEvent(this, new List<OverTimeGraphData>
            {
                new(DateTime.Now, _activeParameter.GetScaledValueInsideLimitsOrNan())
            });
        }
        finally
        {
            _refreshTriggerForParameter.Elapsed += RefreshTriggerForParameterOnElapsed;
        }
    }

    [SuppressMessage("ReSharper", "UnusedParameter.Local")]
    private void ActiveSignal_Signaled(object sender, NumericSignaledEventArgs e)
    {
        // Samples are forwarded with their own acquisition time and raw value; no scaling is
        // applied here.
        RaiseDataAddedEvent(this, e.Samples.Select(s => new OverTimeGraphData(s.AcquisitionTime, s.Value)));
    }

    [SuppressMessage("ReSharper", "UnusedParameter.Local")]
    private void MdcSourceParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
    {
        // Signals are handled first, so when both groups exist, the sampling interval ends up as
        // the active parameter's cycle time.
        if (_mdcDependentSignals.Any())
        {
            UpdateMdcDependentSignalSubscriptions();
        }

        if (_mdcDependentParameters.Any())
        {
            UpdateActiveMdcDependentParameter();
        }
    }

    private void StopParametersWithManualUpdateCycle()
    {
        foreach (var parameter in _parametersWithManualUpdateCycle)
        {
            parameter.StopCyclicUpdate();
        }
    }
}
