/*
 * Builds the data acquisition document for a device. A measurement value chart is always created;
 * documents that are not monitoring documents also get a line signal chart with a threshold slider
 * and a near/far range slider bound to device parameters. IsMonitoringDoc decides which tabbed
 * document the view attaches to. While the document is active it listens to the detection mode
 * parameter. Each change disposes and rebuilds every device doc component, then activates the
 * document again, so the charts and sliders match the new mode.
 */
namespace Ralrarex.Plugins.Sensors.OE40.Docs.Bases;

using System;
using System.Windows;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mode;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Range;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.OE40.Docs.Monitoring;
using Ralrarex.Plugins.Sensors.OE40.Docs.Parametrization;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.Stationary.Lines;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using SignalColors = Ralrarex.Visuals.SensorPlugin.SignalColors;

public abstract class DataAcquisitionDocViewModelBase : MeasurementChartDocViewModelBase
{
    /// <summary>
    /// Stays null when InitializeLineSignalChart never ran, as in monitoring documents, and
    /// AddChartSlidersToCharts treats that null as its signal to add no sliders.
    /// </summary>
    private IStationaryChartAreaViewModel _lineSignalChart;

    protected DataAcquisitionDocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory, IHelpTipServiceAllocator helpTipServiceAllocator)
        : base(deviceModelManager, chartAreaFactory, helpTipServiceAllocator)
    {
    }

    public override string DisplayName => DocTitles.DataAcquisition;

    public override int SortingIndex => 0;

    public override bool IsAssociatedWithItem(Ralrarex.Common.PluginInterfaces.IAssociableItem item)
    {
        // Monitoring documents attach to the monitoring tab and all others to the parametrization
        // tab.
        return this.IsMonitoringDoc ? item is MonitoringTabbedDocViewModel : item is ParametrizationTabbedDocViewModel;
    }

    protected override void ActivateContent()
    {
        base.ActivateContent();
        this.UpdateChartTitle();

        // Unsubscribing first keeps exactly one handler attached, because ReinitializeCharts calls
        // ActivateContent again while the handler is still subscribed.
        this._detectionModeParameter.UnsubscribeValueChanged(this.DetectionModeParameter_ValueChanged);
        this._detectionModeParameter.SubscribeValueChanged(this.DetectionModeParameter_ValueChanged);
    }

    protected override void DeactivateContent()
    {
        // Detaching before the base deactivates means a mode change on an inactive document
        // triggers no rebuild.
        this._detectionModeParameter.UnsubscribeValueChanged(this.DetectionModeParameter_ValueChanged);

        base.DeactivateContent();
    }

    protected override void InitializeDeviceDocComponents()
    {
        this.InitializeMeasurementValueChart();
        // Monitoring documents get only the measurement value chart.
        if (!this.IsMonitoringDoc)
        {
            this.InitializeLineSignalChart();
        }
    }

    protected override void AddChartSlidersToCharts()
    {
        if (this._lineSignalChart == null)
        {
            return;
        }

        // The threshold slider is shown only while the detection mode parameter is in its
        // Threshold state.
        var visibilityConditionThreshold = new StateVisibilityCondition(this.DeviceModel.GetParameter<DetectionModeParameter>(), DetectionModeParameter.States.Threshold);
        var thresholdSlider = new ChartSliderConfig
        {
            Orientation = SliderOrientation.Horizontal,
            IsBackgroundLowerFilled = true,
            IsBackgroundUpperFilled = false,
            Parameter = this.DeviceModel.GetParameter<DetectionThresholdParameter>(),
            Title = "Threshold",
            VisibilityCondition = visibilityConditionThreshold,
            IsReadOnly = this.IsMonitoringDoc,
        };

        // The near and far limits form one vertical pair, with the area between them filled.
        var nearFarRangeSlider = new ChartRangeSliderConfig
        {
            Orientation = SliderOrientation.Vertical,
            IsBackgroundInsideFilled = true,
            IsBackgroundOutsideFilled = false,
            ParameterLowerSlider = this.DeviceModel.GetParameter<NearRangeParameter>(),
            ParameterUpperSlider = this.DeviceModel.GetParameter<FarRangeParameter>(),
            TitleLowerSlider = "Near limit",
            TitleUpperSlider = "Far limit",
        };

        this._lineSignalChart.AddSlider(thresholdSlider);
        this._lineSignalChart.AddRangeSlider(nearFarRangeSlider, true);
    }

    private void DetectionModeParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
    {
        // Any detection mode change rebuilds the charts, whatever the new value is.
        this.ReinitializeCharts();
    }

    private void ReinitializeCharts()
    {
        // Order matters here. The old components are disposed before new ones are created, and
        // ActivateContent runs last to update the title and subscribe the handler again for the
        // fresh components.
        this.DisposeDeviceDocComponents();
        this.InitializeAndComposeDeviceDocComponents();
        this.ActivateContent();
    }

    private void InitializeLineSignalChart()
    {
        var nearRangeParameter = this.DeviceModel.GetParameter<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Range.INearRangeParameter>();
        // The X axis covers the whole span the near range limiter allows, from its Min to its Max,
        // in pixels.
        var xAxisConfig = new ChartAxisConfig("Edge position", Unit.Pixel, nearRangeParameter.Limiter.Min, nearRangeParameter.Limiter.Max);
        // The Y axis runs from 0 to 120 percent, which is 20 above full scale.
        var yAxisConfig = new ChartAxisConfig("Intensity", Unit.Percentage, 0, 100 + 20);
        var chartTitle = new ChartTitle("Line signal");
        this._helpTipServiceAllocator.Assign(chartTitle, "OE40.LineSignal");

        // Points come from the device's line profile blob and are converted by the device model's
        // ConvertDataToPoints.
        var lineDataSource = new BlobLineDataSource(this.DeviceModel.LineProfileBlob, this.DeviceModel.ConvertDataToPoints);

        // The chart is registered through AddDeviceDocComponent and the returned instance is kept,
        // so the graph, tick and slider calls all target it.
        this._lineSignalChart = this.AddDeviceDocComponent(this._chartAreaFactory.CreateStationaryChartAreaViewModel(chartTitle, xAxisConfig, yAxisConfig, this.CreateChartSettingSelector(ChartKeys.LineSignal)));
        this._lineSignalChart.AddLineGraph("Line signal", lineDataSource, SignalColors.StationaryValueColor);
        this._lineSignalChart.ManualAxisTickConfigAxisX = new EquidistantAxisTickConfig(6);
    }
}
