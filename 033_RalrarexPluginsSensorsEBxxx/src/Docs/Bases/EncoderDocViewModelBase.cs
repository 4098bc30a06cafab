/*
 * Builds an encoder document on top of the chart document base. It adds a speed chart and a
 * position chart, passes both to BindFunctionsOfTime, and creates speed and position data sources
 * in its graph override.
 */
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.ChartArea;

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

using DocTitles = Ralrarex.Visuals.SensorPlugin.Docs.DocTitles;


namespace Ralrarex.Plugins.Sensors.EBxxx.Docs.Bases;

public abstract class EncoderDocViewModelBase
    : ChartDocViewModelBase
{
    protected EncoderDocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
        : base(deviceModelManager, chartAreaFactory)
    {
    }

    public override int SortingIndex => 0;

    public override string DisplayName => DocTitles.Encoder;

    /// <summary>
    /// Runs the base setup first, then adds the speed chart before the position chart.
    /// </summary>
    protected override void InitializeDeviceDocComponents()
    {
        base.InitializeDeviceDocComponents();

        ILineOverTimeChartAreaViewModel speedValueOverTimeChartViewModel = AddSpeedValueOverTimeChart("Speed Value over Time");
        ILineOverTimeChartAreaViewModel positionValueOverTimeChartViewModel = AddPositionValueOverTimeChart("Position Value over Time");

        // Both charts are cast to IHaveTimeControls and handed over together in one call.
        BindFunctionsOfTime(
            speedValueOverTimeChartViewModel as IHaveTimeControls,
            positionValueOverTimeChartViewModel as IHaveTimeControls);
    }

    /// <summary>
    /// Creates the speed source before the position source, in the same order as the charts.
    /// </summary>
    protected override void AddValueOverTimeGraphsToCharts()
    {
        CreateSpeedValueDataSource();
        CreatePositionValueDataSource();
    }
}
