/*
 * Polls one device parameter on a timer with interval 100, started in the constructor. Each tick
 * is handed to the subclass's RaiseDataAddedEvent to emit data. SamplingInterval is taken from the
 * parameter's cycle time, not from the polling interval. Dispose stops, detaches and disposes the
 * timer.
 */
using Ralrarex.Common.Logging;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.Utils;

using Timer = Ralrarex.Common.Utils.Timer;
namespace Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;

public abstract class OverTimeParameterDataSourceBase<TParameter> : OverTimeDataSourceBase where TParameter : IDeviceParameter
{
    /// <summary>
    /// Static in a generic class, so each closed parameter type gets its own logger.
    /// </summary>
    private static readonly ILogger Logger = Logger<OverTimeParameterDataSourceBase<TParameter>>.Create();

    private ITimer _cyclicDataAddedTrigger;

    protected TParameter _parameter;

    protected OverTimeParameterDataSourceBase(TParameter parameter, Func<double, ITimer> timerFactory = null)
    {
        _parameter = parameter;

        // The parameter's own cycle time is reported to the chart, while polling still happens
        // every 100.
        SamplingInterval = TimeSpan.FromMilliseconds(_parameter.CyclicUpdateTimeMs);

        timerFactory ??= _ => new Timer(_);
        InitCyclicDataTrigger(timerFactory);
    }

    public override void Dispose()
    {
        _cyclicDataAddedTrigger.Stop();
        _cyclicDataAddedTrigger.Elapsed -= RaiseDataAddedEventHandler;
        _cyclicDataAddedTrigger.Dispose();
    }

    protected abstract void RaiseDataAddedEvent(object sender, ElapsedEventArgs args);

    private void RaiseDataAddedEventHandler(object sender, ElapsedEventArgs args)
    {
        try
        {
            // The handler detaches itself during the subclass call and reattaches in finally, even
            // on an exception, so a tick raised through Elapsed in that window does not re-enter.
            _cyclicDataAddedTrigger.Elapsed -= RaiseDataAddedEventHandler;

            RaiseDataAddedEvent(sender, args);
        }
        finally
        {
            _cyclicDataAddedTrigger.Elapsed += RaiseDataAddedEventHandler;
        }
    }

    private void InitCyclicDataTrigger(Func<double, ITimer> timerFactory)
    {
        // A zero cycle time only logs a warning; the timer is still started and keeps sampling
        // whatever value the parameter holds.
        if (_parameter.CyclicUpdateTimeMs == 0)
        {
            Logger.Warning("Parameter [" + _parameter.Title + "] is assigned to a overtime-chart but not read cyclically.");
        }

        _cyclicDataAddedTrigger = timerFactory.Invoke(100);

        _cyclicDataAddedTrigger.Elapsed += RaiseDataAddedEventHandler;
        _cyclicDataAddedTrigger.Start();
    }
}
