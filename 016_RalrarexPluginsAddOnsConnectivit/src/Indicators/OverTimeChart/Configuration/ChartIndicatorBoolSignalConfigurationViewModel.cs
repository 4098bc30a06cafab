/*
 * Extends the boolean state indicator configuration with a choice of one boolean signal for a
 * chart. InitializeBoolSignals builds the list of selectable names. SignalName reads and writes
 * the BoolSignal field of the same ChartIndicatorConfigurationData that is also given to the base.
 * For persistence, the base runs first and then the signal name is copied.
 */
using System.Collections.Generic;
using Ralrarex.Common.Persistance;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.BooleanStateIndicator;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Resources;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.OverTimeChart.Configuration;

public class ChartIndicatorBoolSignalConfigurationViewModel : BooleanStateIndicatorCommonConfigurationViewModel
{
    /// <summary>
    /// This is the same instance passed to the base, so the base settings and BoolSignal live in
    /// one object.
    /// </summary>
    private readonly ChartIndicatorConfigurationData _data;
    private List<string> _boolSignals = new();

    public ChartIndicatorBoolSignalConfigurationViewModel(IDashboardColors dashboardColors, ChartIndicatorConfigurationData data) : base(dashboardColors, data)
    {
        _data = data;
    }

    public override string Name => "Signal";
    public List<string> BoolSignals
    {
        get => _boolSignals;
        set => Set(ref _boolSignals, value);
    }

    public string SignalName
    {
        get => _data.BoolSignal;
        set => Set(ref _data.BoolSignal, value);
    }

    /// <summary>
    /// Until this runs, BoolSignals is empty. The whole list is replaced at once, giving a single
    /// change notification. "None" always comes first, and a real signal with that name would
    /// appear a second time.
    /// </summary>
    public void InitializeBoolSignals(ITileContentSource rootSource)
    {
        var signals = new List<string>
        {
            "None"
        };
            
        // Apply is the Caliburn.Micro extension that runs the action on each item found under the
        // root source.
        ContentSourceUtils.FindBooleanSignals(rootSource).Apply(s => signals.Add(s.Name));
        BoolSignals = signals;
    }

    public override PersistentData GetPersistentData()
    {
        return _data;
    }

    /// <summary>
    /// The base fills its part even when the target is not chart data; only BoolSignal is skipped
    /// in that case.
    /// </summary>
    public override void FillPersistentData(PersistentData data)
    {
        base.FillPersistentData(data);
        if (data is not ChartIndicatorConfigurationData chartData) { return; }
            
        chartData.BoolSignal = SignalName;
    }

    /// <summary>
    /// The value is assigned through the SignalName setter so that the view's selection updates.
    /// </summary>
    public override void ReadPersistentData(PersistentData data)
    {
        base.ReadPersistentData(data);
        if (data is not ChartIndicatorConfigurationData chartData) { return; }
            
        SignalName = chartData.BoolSignal;
    }
}
