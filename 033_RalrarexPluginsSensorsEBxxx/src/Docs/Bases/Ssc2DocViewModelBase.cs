/*
 * Abstract view model for the SSC 2 direction monitor document. It adds a chart of the SSC 2
 * binary state over time and a chart of the position value that feeds that state. When graphs are
 * attached, it creates the position and SSC 2 signal data sources.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.EBxxx.Docs.Bases;

public abstract class Ssc2DocViewModelBase : SscDocViewModelBase, IHaveSubTitle
{
    protected Ssc2DocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
        : base(deviceModelManager, chartAreaFactory)
    {
    }

    public override string ShortDisplayName => DocTitles.Ssc2;
    public override string DisplayName => DocTitles.DirectionMonitor;

    /// <summary>
    /// A fixed literal exposed through IHaveSubTitle, unlike the two display names, which come from
    /// DocTitles.
    /// </summary>
    public string SubTitle => "Direction";

    protected override void InitializeDeviceDocComponents()
    {
        // The inherited setup runs first, and the two SSC 2 charts are added after it.
        base.InitializeDeviceDocComponents();

        AddSsc2BinarySignalChart("SSC 2 State (Direction Monitor) over Time");
        AddPositionValueOverTimeChart("Position Value over Time as Input of SSC 2 State");
    }

    protected override void AddValueOverTimeGraphsToCharts()
    {
        CreatePositionValueDataSource();
        CreateSsc2SignalDataSource();
    }
}
