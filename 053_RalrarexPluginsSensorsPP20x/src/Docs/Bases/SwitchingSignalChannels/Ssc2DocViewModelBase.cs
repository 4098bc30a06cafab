/*
 * Drives a document with two time charts for the second switching signal channel: a binary chart
 * of the channel's state signal, and a line chart of the measurement signal scaled by the
 * temperature descriptor's scale factor. InitializeDeviceDocComponents loads the four MDC and
 * temperature parameters, creates both charts and ties their pause state and X range together.
 * ActivateContent then refreshes the line chart and subscribes to parameter changes, and
 * DeactivateContent unsubscribes. Each parameter change rebuilds only what depends on it: a source
 * change redoes the graph, the sliders and the active flag; a descriptor change also redoes the Y
 * range; a range change redoes only the Y range.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc.MinMax;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.PP20x.Docs.Bases.SwitchingSignalChannels;

/// <summary>
/// Derived docs set IsMonitoringDoc to make the set point sliders read-only, and may override
/// InitializeEssentialParameters, but the four parameter fields must end up assigned because the
/// update methods dereference them without null checks.
/// </summary>
public abstract class Ssc2DocViewModelBase : DeviceDocBaseViewModel<PP20xDeviceModelBase>
{
    private readonly IChartAreaFactory _chartAreaFactory;
    /// <summary>
    /// Assigned by InitializeEssentialParameters and read by every update method and event handler
    /// below.
    /// </summary>
    private IMdcMaxRangeParameter _mdcMaxRangeParameter;
    private IMdcMinRangeParameter _mdcMinRangeParameter;
    private IMdcSourceParameter _mdcSourceParameter;
    private IProcessValueTemperatureDescriptorParameter _temperatureDescriptorParameter;
    /// <summary>
    /// When true, the set point range slider on the process temperature chart is created read-only.
    /// </summary>
    protected bool IsMonitoringDoc;
    /// <summary>
    /// Line chart of the scaled measurement signal; it is set to null on dispose, so it is valid
    /// only between initialization and disposal.
    /// </summary>
    protected ILineOverTimeChartAreaViewModel ProcessTempChart;
    protected IBinaryLineOverTimeChartAreaViewModel SscBinaryChart;

    protected Ssc2DocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(
        deviceModelManager)
    {
        _chartAreaFactory = chartAreaFactory;
        DisplayName = DocTitles.Ssc2;
    }

    public override int SortingIndex => 1;

    protected override void DisposeDeviceDocComponents()
    {
        base.DisposeDeviceDocComponents();

        // The charts are released after the base disposal; any update method called after this
        // point would dereference a null chart.
        ProcessTempChart = null;
        SscBinaryChart = null;
    }

    protected override void ActivateContent()
    {
        // Refreshing before subscribing brings the graph, the sliders and the Y range in line with
        // parameter values that may have changed while no handlers were attached; this requires
        // InitializeEssentialParameters to have run.
        UpdateChartForChangedDataSource();
        UpdateAxisYRangeOnMeasurementChart();

        // Removing before adding keeps a handler from being attached twice when ActivateContent
        // runs again without a DeactivateContent in between.
        _mdcSourceParameter.ValueChanged -= MdcSourceParameter_ValueChanged;
        _mdcSourceParameter.ValueChanged += MdcSourceParameter_ValueChanged;

        _temperatureDescriptorParameter.ValueChanged -= TemperatureDescriptorParameter_ValueChanged;
        _temperatureDescriptorParameter.ValueChanged += TemperatureDescriptorParameter_ValueChanged;

        _mdcMinRangeParameter.ValueChanged -= MdcRangeParameter_ValueChanged;
        _mdcMinRangeParameter.ValueChanged += MdcRangeParameter_ValueChanged;

        _mdcMaxRangeParameter.ValueChanged -= MdcRangeParameter_ValueChanged;
        _mdcMaxRangeParameter.ValueChanged += MdcRangeParameter_ValueChanged;

        base.ActivateContent();
    }

    protected override void DeactivateContent()
    {
        base.DeactivateContent();

        // The null checks let deactivation run even if the parameters were never loaded.
        if (_mdcSourceParameter != null)
        {
            _mdcSourceParameter.ValueChanged -= MdcSourceParameter_ValueChanged;
        }

        if (_temperatureDescriptorParameter != null)
        {
            _temperatureDescriptorParameter.ValueChanged -= TemperatureDescriptorParameter_ValueChanged;
        }

        if (_mdcMinRangeParameter != null)
        {
            _mdcMinRangeParameter.ValueChanged -= MdcRangeParameter_ValueChanged;
        }

        if (_mdcMaxRangeParameter != null)
        {
            _mdcMaxRangeParameter.ValueChanged -= MdcRangeParameter_ValueChanged;
        }
    }

    protected override void InitializeDeviceDocComponents()
    {
        // Parameters must be loaded first, because UpdateAxisYRangeOnMeasurementChart below reads
        // the range and descriptor parameters.
        InitializeEssentialParameters();

        SscBinaryChart = AddDeviceDocComponent(
            _chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(new ChartTitle("SSC 2 State over Time"),
                CreateChartSettingSelector(ChartKeys.Ssc2Binary)));

        ProcessTempChart =
            AddDeviceDocComponent(_chartAreaFactory.CreateLineOverTimeChartAreaViewModel(
                new ChartTitle("Process Temperature over Time as Input of SSC 2"),
                new ChartAxisConfig("Temperature", Unit.Celsius),
                CreateChartSettingSelector(ChartKeys.ProcessTemperature)));
        // The tag records which MDC source state this chart belongs to.
        ProcessTempChart.Tag = MdcSourceParameter.States.ProcessTemperature;

        // Sets the initial Y range from the MDC min and max parameters before the two charts are
        // bound; the bitwise OR makes both pause state and X axis max range follow each other.
        UpdateAxisYRangeOnMeasurementChart();
        //Binary chart and process temperature chart are using different units. Reciprocal is necessary.
        ChartUtils.BindFunctionOfTimeControlsReciprocal(SscBinaryChart, ProcessTempChart,
            TimeControls.IsPaused | TimeControls.XAxisMaxRange);
    }

    protected override void AddValueOverTimeGraphsToCharts()
    {
        // Graph creation is shared with the activation and descriptor-change paths, so the scale
        // factor stays the same on all of them.
        UpdateLineGraphOnProcessTempChart();

        // The binary chart does not depend on the MDC source, so its graph is set once here.
        var binaryOverTimeSignalDataSource =
            new BinaryOverTimeSignalDataSource(DeviceModel.GetSignal<ISsc2StateSignal>());
        SscBinaryChart.SetGraph(string.Empty, binaryOverTimeSignalDataSource, SignalColors.AlertColor);
    }

    protected override void AddChartSlidersToCharts()
    {
        UpdateChartSlidersOnProcessTempChart();
    }

    /// <summary>
    /// Virtual so a derived doc can fetch further parameters; an override must still assign the
    /// four fields, for example by calling the base method.
    /// </summary>
    protected virtual void InitializeEssentialParameters()
    {
        _mdcSourceParameter = DeviceModel.GetParameter<IMdcSourceParameter>();
        _mdcMinRangeParameter = DeviceModel.GetParameter<IMdcMinRangeParameter>();
        _mdcMaxRangeParameter = DeviceModel.GetParameter<IMdcMaxRangeParameter>();
        _temperatureDescriptorParameter = DeviceModel.GetParameter<IProcessValueTemperatureDescriptorParameter>();
    }

    private void UpdateChartForChangedDataSource()
    {
        UpdateLineGraphOnProcessTempChart();
        UpdateChartSlidersOnProcessTempChart();
        // The chart is flagged inactive, showing the info text below, unless process temperature
        // is the MDC source.
        ProcessTempChart.IsDataSourceActive = _mdcSourceParameter.IsProcessTemperatureActive();
        ProcessTempChart.InActiveDataSourceInfoText =
            "Process temperature must be set as MDC source in the " + DocTitles.DataAcquisition + " tab";
    }

    private void UpdateChartSlidersOnProcessTempChart()
    {
        // Both slider kinds are cleared before any early return, so with another device model or a
        // pressure source the chart is left with no sliders.
        ProcessTempChart.ClearSliders();
        ProcessTempChart.ClearRangeSliders();

        // Only PP20xIolDeviceModel50013 gets set point sliders; the pattern variable supplies its
        // set point parameters.
        if (DeviceModel is not PP20xIolDeviceModel50013 model)
        {
            return;
        }

        if (_mdcSourceParameter.IsPressureActive())
        {
            return;
        }

        // Switch point 1 drives the upper slider and switch point 2 the lower one, and IsReadOnly
        // follows IsMonitoringDoc.
        var rangeSliderConfig = new ChartRangeSliderConfig
        {
            Orientation = SliderOrientation.Vertical,
            TitleLowerSlider = "Switch point 2",
            TitleUpperSlider = "Switch point 1",
            ParameterLowerSlider = model.GetParameter<ISsc2SetPoint2Parameter>(),
            ParameterUpperSlider = model.GetParameter<ISsc2SetPoint1Parameter>(),
            IsLimitationByOtherSliderEnabled = true,
            IsBackgroundInsideFilled = true,
            IsReadOnly = IsMonitoringDoc
        };

        ProcessTempChart.AddRangeSlider(rangeSliderConfig);
    }

    private void UpdateLineGraphOnProcessTempChart()
    {
        // Clearing first keeps repeated calls from stacking graphs; with pressure as the source,
        // the chart stays empty.
        ProcessTempChart.ClearGraphs();

        if (_mdcSourceParameter.IsPressureActive())
        {
            return;
        }

        // The data source receives the current scale factor, so plotted values use the same
        // scaling as the Y axis range.
        var processTemperatureArrayOverTime =
            new NumericSignalOverTimeDataSource(DeviceModel.GetSignal<IMeasurementValueSignal>(),
                GetActualScaleFactor());
        ProcessTempChart.AddGraph(string.Empty,
            processTemperatureArrayOverTime,
            SignalColors.OverTimeValueColor);
    }

    private void UpdateAxisYRangeOnMeasurementChart()
    {
        // Raw range values are multiplied by the scale factor; for example, min 0 and max 1500
        // with a factor of 0.1 give an axis from 0.0 to 150.0.
        var minLong = _mdcMinRangeParameter.Value;
        var maxLong = _mdcMaxRangeParameter.Value;
        var actualScaleFactor = GetActualScaleFactor();
        var minDouble = minLong * actualScaleFactor;
        var maxDouble = maxLong * actualScaleFactor;

        ProcessTempChart.SetAxisYRangeByCode(minDouble, maxDouble);
    }

    private float GetActualScaleFactor()
    {
        // The descriptor's actual state must be a DeviceStateWithUnitAndScaleExponent, because the
        // direct cast throws InvalidCastException otherwise.
        return ((DeviceStateWithUnitAndScaleExponent)_temperatureDescriptorParameter.ActualDeviceState).ScaleFactor;
    }

    private void MdcSourceParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
    {
        UpdateChartForChangedDataSource();
    }

    private void TemperatureDescriptorParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
    {
        // A new descriptor changes the scale factor, so the sliders, the graph and the Y range are
        // all rebuilt.
        UpdateChartSlidersOnProcessTempChart();
        UpdateLineGraphOnProcessTempChart();
        UpdateAxisYRangeOnMeasurementChart();
    }

    private void MdcRangeParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
    {
        // Min and max share this handler because a change to either needs the same full Y range
        // recalculation.
        UpdateAxisYRangeOnMeasurementChart();
    }
}
