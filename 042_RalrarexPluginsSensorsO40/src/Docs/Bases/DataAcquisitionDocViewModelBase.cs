/*
 * Sets up data acquisition documents around a single quality chart: the hooks the base class calls
 * for components, value-over-time graphs and sliders each hand off to the matching quality-chart
 * step. The document pairs itself with the monitoring or the parametrization tabbed document,
 * chosen by IsMonitoringDoc.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.O40.Docs.Monitoring;
using Ralrarex.Plugins.Sensors.O40.Docs.Parametrization;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.O40.Docs.Bases;

/// <summary>
/// Represents a data acquisition document base.
/// </summary>
public abstract class DataAcquisitionDocViewModelBase : ChartDocViewModelBase
{
    /// <inheritdoc />
    public override string DisplayName => DocTitles.DataAcquisition;

    /// <summary>
    /// Gets the sorting index.
    /// </summary>
    public override int SortingIndex => 1;

    /// <inheritdoc />
    protected DataAcquisitionDocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
        : base(deviceModelManager, chartAreaFactory)
    {
    }

    /// <inheritdoc />
    public override bool IsAssociatedWithItem(IAssociableItem item)
    {
        // IsMonitoringDoc decides which tabbed container type counts as a match, and any other
        // item, including null, yields false.
        return
            IsMonitoringDoc
                ? item is MonitoringTabbedDocViewModel
                : item is ParametrizationTabbedDocViewModel;
    }

    /// <inheritdoc />
    protected override void InitializeDeviceDocComponents()
    {
        // The quality chart is the only component this document creates.
        InitializeQualityValueChart();
    }

    /// <inheritdoc />
    protected override void AddValueOverTimeGraphsToCharts()
    {
        AddValueToQualityChart();
    }

    /// <inheritdoc />
    protected override void AddChartSlidersToCharts()
    {
        AddSliderToQualityChart();
    }
}
