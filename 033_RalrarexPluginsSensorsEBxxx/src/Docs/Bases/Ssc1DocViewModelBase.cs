using Ralrarex.Common.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.EBxxx.Docs.Bases;

/// <summary>
/// Speed monitor document: the SSC 1 state over time, shown beside the speed value that is its
/// input, with the SSC 1 set points as sliders on the speed chart.
/// </summary>
public abstract class Ssc1DocViewModelBase : SscDocViewModelBase, IHaveSubTitle
{
    protected Ssc1DocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
        : base(deviceModelManager, chartAreaFactory)
    {
        WithSpeedValueSliders = true;
    }

    public override string ShortDisplayName => DocTitles.Ssc1;
    public override string DisplayName => DocTitles.SpeedMonitor;

    public string SubTitle => "Speed";

    protected override void InitializeDeviceDocComponents()
    {
        base.InitializeDeviceDocComponents();

        AddSsc1BinarySignalChart("SSC 1 State (Speed Monitor) over Time");
        AddSpeedValueOverTimeChart("Speed Value over Time as Input of SSC 1 State");
    }

    protected override void AddValueOverTimeGraphsToCharts()
    {
        CreateSpeedValueDataSource();
        CreateSsc1SignalDataSource();
    }
}
