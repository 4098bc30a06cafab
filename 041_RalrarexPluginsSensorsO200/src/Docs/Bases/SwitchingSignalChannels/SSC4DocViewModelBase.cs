/*
 * Base for the SSC4 switching signal channel document. It pairs a binary SSC4 chart with a chart
 * of SSC1 counts, binds their time controls to each other and uses a fixed SSC1 count subtitle.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.O200.Docs.Bases.SwitchingSignalChannels;

public abstract class Ssc4DocViewModelBase : SscDocViewModelBase
{
    protected Ssc4DocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
        : base(deviceModelManager, chartAreaFactory)
    {
        DisplayName = DocTitles.Ssc4;
        // The subtitle is set once here, whereas the SSC1 document derives its subtitle from the
        // device's parameters.
        SubTitle = DocTitles.Ssc1Count;
    }

    public override int SortingIndex => 1;

    protected override void AddValueOverTimeGraphsToCharts()
    {
        CreateSsc4SignalDataSource();
        CreateSsc1CounterDataSource();
    }

    protected override void InitializeDeviceDocComponents()
    {
        var binaryLineOverTimeChartViewModel = AddSsc4BinarySignalChart();
        var barOverTimeChartViewModel = AddSsc1CountsChart();

        BindFunctionsOfTime(binaryLineOverTimeChartViewModel as IHaveTimeControls, barOverTimeChartViewModel as IHaveTimeControls);
        SetChartTitles();
    }
}
