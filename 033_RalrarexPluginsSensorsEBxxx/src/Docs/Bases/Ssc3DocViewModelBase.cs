/*
 * Abstract view model for the SSC 3 standstill monitor document. It adds a chart of the SSC 3
 * binary state over time and a chart of the speed value that feeds that state. When graphs are
 * attached, it creates the speed and SSC 3 signal data sources.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.EBxxx.Docs.Bases;

public abstract class Ssc3DocViewModelBase : SscDocViewModelBase, IHaveSubTitle
{
    protected Ssc3DocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
        : base(deviceModelManager, chartAreaFactory)
    {
    }

    public override string ShortDisplayName => DocTitles.Ssc3;
    public override string DisplayName => DocTitles.StandstillMonitor;

    /// <summary>
    /// A fixed literal exposed through IHaveSubTitle, unlike the two display names, which come from
    /// DocTitles.
    /// </summary>
    public string SubTitle => "Standstill";

    protected override void InitializeDeviceDocComponents()
    {
        // The inherited setup runs first, and the two SSC 3 charts are added after it.
        base.InitializeDeviceDocComponents();

        AddSsc3BinarySignalChart("SSC 3 State (Standstill Monitor) over Time");
        AddSpeedValueOverTimeChart("Speed Value over Time as Input of SSC 3 State");
    }

    protected override void AddValueOverTimeGraphsToCharts()
    {
        CreateSpeedValueDataSource();
        CreateSsc3SignalDataSource();
    }
}
