/*
 * Drives a device document that shows one measurement-over-time line chart, plotting either
 * pressure or process temperature depending on the device's MDC source parameter. Initialization
 * reads the source, range and descriptor parameters, builds the matching chart and tags it with
 * its source, then adds the value graph and switch-point sliders. Activation subscribes to
 * parameter changes. A source change tears down and rebuilds the whole chart under a lock. A
 * descriptor change redraws sliders, graph and Y range, and a range change rescales only the Y
 * axis.
 */
using Autofac;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc.MinMax;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Pressure;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;
using MdcSourceStates = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc.MdcSourceParameter.States;

namespace Ralrarex.Plugins.Sensors.PP20x.Docs.Bases;

/// <summary>
/// Subclasses must let InitializeEssentialParameters run before ActivateContent, because activation
/// dereferences the parameter fields without null checks.
/// </summary>
public abstract class ProcessValueChartDocViewModelBase : DeviceDocBaseViewModel<PP20xDeviceModelBase>
{
    private readonly IChartAreaFactory         _chartAreaFactory;
    /// <summary>
    /// Serializes the dispose-and-rebuild sequence in UpdateActiveCharts so that two rebuilds
    /// cannot interleave on MeasurementChart.
    /// </summary>
    private readonly object                    _chartInstancesLock = new();
    private          IMdcMaxRangeParameter     _mdcMaxRangeParameter;
    private          IMdcMinRangeParameter     _mdcMinRangeParameter;
    private          IProcessValuePressureDescriptorParameter _pressureDescriptorParameter;

    private IChartRangeSlider _setPointsRangeSlider;

    private IProcessValueTemperatureDescriptorParameter _temperatureDescriptorParameter;

    /// <summary>
    /// Its current state decides which chart is built. IsPressureActive selects pressure, and every
    /// other state falls back to the temperature chart.
    /// </summary>
    protected IMdcSourceParameter MdcSourceParameter;

    /// <summary>
    /// The single chart instance. Its Tag records which MDC source it was built for, so the code
    /// can compare the built chart with the source the device now reports.
    /// </summary>
    protected ILineOverTimeChartAreaViewModel MeasurementChart;

    protected ProcessValueChartDocViewModelBase(IDeviceModelManager deviceModelManager,
                                                IChartAreaFactory   chartAreaFactory)
        : base(deviceModelManager)
    {
        _chartAreaFactory = chartAreaFactory;
    }

    protected bool PressureChartShouldBeActive                                                           => MdcSourceParameter.IsPressureActive();
    protected bool ProcessTemperatureChartShouldBeActive                                                 => MdcSourceParameter.IsProcessTemperatureActive();
    /// <summary>
    /// Both checks read the chart's Tag rather than the parameter, and report false while no chart
    /// exists, as happens right after DisposeDeviceDocComponents.
    /// </summary>
    private    bool PressureChartIsActive                                                                => MeasurementChart?.Tag.Equals(MdcSourceStates.Pressure) ?? false;
    private    bool ProcessTemperatureChartIsActive                                                      => MeasurementChart?.Tag.Equals(MdcSourceStates.ProcessTemperature) ?? false;

    protected override void DisposeDeviceDocComponents()
    {
        base.DisposeDeviceDocComponents();
        // Nulling the reference after disposal makes the Tag-based checks report no active chart
        // until InitializeDeviceDocComponents creates a new one.
        MeasurementChart = null;
    }

    protected override void ActivateContent()
    {
        // Rebuilds only when the built chart disagrees with the source. For example, the source is
        // pressure but the chart is tagged as temperature, or the chart is tagged as pressure but
        // the source is no longer pressure.
        if (ChartIsActiveButNotInitialized() ||
            ChartIsNotActiveButInitialized())
        {
            UpdateActiveCharts();
        }

        // Each handler is removed before being added, so repeated activations leave exactly one
        // subscription per event.
        MdcSourceParameter.ValueChanged              -= MdcSourceParameter_ValueChanged;
        MdcSourceParameter.ValueChanged              += MdcSourceParameter_ValueChanged;
        _pressureDescriptorParameter.ValueChanged    -= DescriptorParameter_ValueChanged;
        _pressureDescriptorParameter.ValueChanged    += DescriptorParameter_ValueChanged;
        _temperatureDescriptorParameter.ValueChanged -= DescriptorParameter_ValueChanged;
        _temperatureDescriptorParameter.ValueChanged += DescriptorParameter_ValueChanged;
        _mdcMinRangeParameter.ValueChanged           -= MdcRangeParameter_ValueChanged;
        _mdcMinRangeParameter.ValueChanged           += MdcRangeParameter_ValueChanged;
        _mdcMaxRangeParameter.ValueChanged           -= MdcRangeParameter_ValueChanged;
        _mdcMaxRangeParameter.ValueChanged           += MdcRangeParameter_ValueChanged;
        base.ActivateContent();
    }

    protected override void DeactivateContent()
    {
        base.DeactivateContent();

        // Deactivation may run before InitializeEssentialParameters has filled these fields, so
        // each unsubscribe is guarded.
        if (MdcSourceParameter != null)
        {
            MdcSourceParameter.ValueChanged -= MdcSourceParameter_ValueChanged;
        }

        if (_pressureDescriptorParameter != null)
        {
            _pressureDescriptorParameter.ValueChanged -= DescriptorParameter_ValueChanged;
        }

        if (_temperatureDescriptorParameter != null)
        {
            _temperatureDescriptorParameter.ValueChanged -= DescriptorParameter_ValueChanged;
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
        InitializeEssentialParameters();

        // Any source state other than pressure produces the temperature chart, so a chart always
        // exists after this call.
        if (MdcSourceParameter.IsPressureActive())
        {
            InitializeMeasurementChartAsPressureChart();
        }
        else
        {
            InitializeMeasurementChartAsTemperatureChart();
        }
    }

    protected override void AddValueOverTimeGraphsToCharts()
    {
        UpdateLineGraphOnMeasurementChart();
    }

    protected override void AddChartSlidersToCharts()
    {
        // Pressure charts get the SSC1 set points. Temperature charts get the SSC2 set points only
        // on the PP20xIolDeviceModel50013 model. Any other combination adds no slider. In both
        // cases set point 2 is the lower slider and set point 1 the upper one.
        if (PressureChartIsActive)
        {
            ChartRangeSliderConfig switchPointsRangeSliderConfig = new()
            {
                Orientation            = SliderOrientation.Vertical,
                TitleLowerSlider       = "Switch point 2",
                TitleUpperSlider       = "Switch point 1",
                ParameterLowerSlider   = DeviceModel.GetParameter<ISsc1SetPoint2Parameter>(),
                ParameterUpperSlider   = DeviceModel.GetParameter<ISsc1SetPoint1Parameter>(),
                IsReadOnly             = true,
                IsLimitationByOtherSliderEnabled = false,
            };
            _setPointsRangeSlider = MeasurementChart.AddRangeSlider(switchPointsRangeSliderConfig, true);
            // The inner/outer band display follows the SSC1 polarity parameter, switching between
            // its two opening/closing states.
            _setPointsRangeSlider.BindInnerOuterBandVisibilityToParameter(
                                                                          DeviceModel.GetParameter<Ssc1PolarityParameter>(),
                                                                          PolarityParameterBase.States.Out1IsClosingAndOut2IsOpening,
                                                                          PolarityParameterBase.States.Out1IsOpeningAndOut2IsClosing);
        }
        else if (ProcessTemperatureChartIsActive && DeviceModel is PP20xIolDeviceModel50013)
        {
            ChartRangeSliderConfig switchPointsRangeSliderConfig = new()
            {
                Orientation            = SliderOrientation.Vertical,
                TitleLowerSlider       = "Switch point 2",
                TitleUpperSlider       = "Switch point 1",
                ParameterLowerSlider   = DeviceModel.GetParameter<ISsc2SetPoint2Parameter>(),
                ParameterUpperSlider   = DeviceModel.GetParameter<ISsc2SetPoint1Parameter>(),
                IsReadOnly             = true,
                IsLimitationByOtherSliderEnabled = true,
                IsBackgroundInsideFilled = true,
            };
            _setPointsRangeSlider = MeasurementChart.AddRangeSlider(switchPointsRangeSliderConfig, true);
        }
    }

    protected void InitializeMeasurementChartAsPressureChart()
    {
        ChartAxisConfig axisConfig = new(@"Pressure", Unit.Bar);
        ChartTitle      chartTitle = new(@"Pressure over Time");

        MeasurementChart = AddDeviceDocComponent(_chartAreaFactory.CreateLineOverTimeChartAreaViewModel(chartTitle, axisConfig, CreateChartSettingSelector(ChartKeys.Pressure)));
        // The Tag must be set before sliders or graphs are added, because AddChartSlidersToCharts
        // and GetActualScaleFactor branch on it.
        MeasurementChart.Tag = MdcSourceStates.Pressure;
        UpdateAxisYRangeOnMeasurementChart();
    }

    protected void InitializeMeasurementChartAsTemperatureChart()
    {
        ChartAxisConfig axisConfig = new(@"Temperature", Unit.Celsius);
        ChartTitle      chartTitle = new(@"Process Temperature over Time");

        MeasurementChart = AddDeviceDocComponent(_chartAreaFactory.CreateLineOverTimeChartAreaViewModel(chartTitle, axisConfig, CreateChartSettingSelector(ChartKeys.ProcessTemperature)));
        MeasurementChart.Tag = MdcSourceStates.ProcessTemperature;
        UpdateAxisYRangeOnMeasurementChart();
    }

    /// <summary>
    /// Virtual so derived documents can fetch extra parameters. Overrides need to keep these five
    /// assignments, since the handlers and scaling read them.
    /// </summary>
    protected virtual void InitializeEssentialParameters()
    {
        MdcSourceParameter            = DeviceModel.GetParameter<IMdcSourceParameter>();
        _mdcMinRangeParameter         = DeviceModel.GetParameter<IMdcMinRangeParameter>();
        _mdcMaxRangeParameter         = DeviceModel.GetParameter<IMdcMaxRangeParameter>();
        _pressureDescriptorParameter  = DeviceModel.GetParameter<IProcessValuePressureDescriptorParameter>();
        _temperatureDescriptorParameter = DeviceModel.GetParameter<IProcessValueTemperatureDescriptorParameter>();
    }

    private void MdcSourceParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
    {
        UpdateActiveCharts();
        // Calls the base activation directly rather than this class's override, so the mismatch
        // check and handler re-subscription are not repeated after the rebuild.
        base.ActivateContent();
    }

    private void DescriptorParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
    {
        // Sliders are cleared and re-added, the graph is rebuilt with the new scale factor, and
        // the axis is rescaled, all without recreating the chart itself.
        UpdateChartSlidersOnMeasurementChart();
        UpdateLineGraphOnMeasurementChart();
        UpdateAxisYRangeOnMeasurementChart();
    }

    private void MdcRangeParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
    {
        UpdateAxisYRangeOnMeasurementChart();
    }

    private void UpdateChartSlidersOnMeasurementChart()
    {
        // Both slider kinds are cleared first so that re-adding does not stack duplicate sliders
        // on the chart.
        MeasurementChart?.ClearSliders();
        MeasurementChart?.ClearRangeSliders();
        AddChartSlidersToCharts();
    }

    private bool ChartIsActiveButNotInitialized()
    {
        // The pressure clause is true when the device reports pressure but the chart is missing or
        // tagged for temperature.
        return PressureChartShouldBeActive && !PressureChartIsActive ||
               ProcessTemperatureChartShouldBeActive && !ProcessTemperatureChartShouldBeActive;
    }

    private bool ChartIsNotActiveButInitialized()
    {
        // The pressure clause is true when a pressure-tagged chart exists although the device no
        // longer reports pressure.
        return !PressureChartShouldBeActive && PressureChartIsActive ||
               !ProcessTemperatureChartShouldBeActive && ProcessTemperatureChartShouldBeActive;
    }

    private void UpdateActiveCharts()
    {
        lock (_chartInstancesLock)
        {
            // The order matters. The old chart is disposed and nulled, the parameters are re-read,
            // and the chart matching the new source is created. Only then are graphs and sliders
            // added, because they need the new Tag.
            DisposeDeviceDocComponents();
            InitializeDeviceDocComponents();

            AddValueOverTimeGraphsToCharts();
            AddStateOverTimeGraphsToCharts();
            AddChartSlidersToCharts();
        }
    }

    private void UpdateLineGraphOnMeasurementChart()
    {
        // Clears existing graphs so a redraw after a descriptor change replaces the line instead
        // of adding a second one.
        MeasurementChart?.ClearGraphs();

        // The measurement signal is wrapped with the current scale factor, so plotted values use
        // the same units as the scaled Y-axis range.
        var numericOverTimeDataSource =
            new NumericSignalOverTimeDataSource(DeviceModel.GetSignal<IMeasurementValueSignal>(),
                                                GetActualScaleFactor());

        MeasurementChart?.AddGraph(string.Empty, numericOverTimeDataSource, SignalColors.OverTimeValueColor);
    }

    private void UpdateAxisYRangeOnMeasurementChart()
    {
        // The raw MDC limits are integers scaled into display units. For example, min 0 and max
        // 1000 with a scale factor of 0.01 give an axis from 0 to 10.
        long  min            = _mdcMinRangeParameter.Value;
        long  max            = _mdcMaxRangeParameter.Value;
        var   scaleFactor    = GetActualScaleFactor();
        var   scaledMinValue = min * scaleFactor;
        var   scaledMaxValue = max * scaleFactor;

        MeasurementChart?.SetAxisYRangeByCode(scaledMinValue, scaledMaxValue);
    }

    private float GetActualScaleFactor()
    {
        // Both descriptor states are cast to DeviceStateWithUnitAndScaleExponent, even though only
        // one is returned.
        var pressureDeviceState
            = (DeviceStateWithUnitAndScaleExponent)_pressureDescriptorParameter.ActualDeviceState;
        var temperatureDeviceState
            = (DeviceStateWithUnitAndScaleExponent)_temperatureDescriptorParameter.ActualDeviceState;

        // The choice follows the built chart's Tag, not the parameter. If no chart exists,
        // PressureChartIsActive is false and the temperature factor is returned.
        return PressureChartIsActive ? pressureDeviceState.ScaleFactor : temperatureDeviceState.ScaleFactor;
    }
}
