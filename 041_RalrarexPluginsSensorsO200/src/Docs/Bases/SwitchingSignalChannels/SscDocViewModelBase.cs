/*
 * Builds the chart areas of a document view for two switching signal channels, SSC 1 and SSC 4, on
 * an O200 device model, and fills them with signal and parameter data. Subclasses call the
 * Add*Chart methods first; each stores its chart in a field, and the later steps (data sources,
 * titles, sliders) use only the charts that exist. The intensity and attenuation charts are
 * created only when the device model has those parameters. IsMonitoringDoc sets which tabbed
 * document this view belongs to, and whether the set-point sliders are read-only.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Plugins.Sensors.O200.Docs.Helper;
using Ralrarex.Plugins.Sensors.O200.Docs.Monitoring.SubDocs.SwitchingSignalChannels;
using Ralrarex.Plugins.Sensors.O200.Docs.Parametrization.SubDocs.SwitchingSignalChannels;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

namespace Ralrarex.Plugins.Sensors.O200.Docs.Bases.SwitchingSignalChannels;

public abstract class SscDocViewModelBase : DeviceDocBaseViewModel<O200DeviceModelBase>, IHaveSubTitle
{
    private readonly IChartAreaFactory _chartAreaFactory;
    private IBinaryLineOverTimeChartAreaViewModel _ssc4BinaryChart;
    private ILineOverTimeChartAreaViewModel _intensityChart;
    private IBinaryLineOverTimeChartAreaViewModel _ssc1BinaryChart;
    private IBarOverTimeChartAreaViewModel _ssc1CountChartAreaVm;
    private ILineOverTimeChartAreaViewModel _attenuationChart;
    /// <summary>
    /// Set by subclasses. When true, the view pairs with the monitoring tabbed document and its
    /// sliders are read-only; when false, it pairs with the parametrization tabbed document and the
    /// sliders are editable.
    /// </summary>
    protected bool IsMonitoringDoc;
    /// <summary>
    /// These flags only say whether the matching Add*OverTimeChart call created a chart; they don't
    /// check the device model again.
    /// </summary>
    private bool AttenuationChartIsActive => _attenuationChart != null;
    private bool IntensityChartIsActive => _intensityChart != null;

    // title for use in window titles, possibly changing depending on UI State
    private string _subTitle = string.Empty;

    public string SubTitle
    {
        get => _subTitle;
        // Subclasses change the subtitle through the base Set helper, not by writing the field
        // directly.
        protected set => Set(ref _subTitle, value);
    }

    protected SscDocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager)
    {
        _chartAreaFactory = chartAreaFactory;
    }

    public override bool IsAssociatedWithItem(IAssociableItem item)
    {
        // The result depends only on the owning item's type and the IsMonitoringDoc flag, not on
        // any device data.
        return IsMonitoringDoc ? item is SscsMonitoringTabbedDocViewModel : item is SscsParametrizationTabbedDocViewModel;
    }

    /// <summary>
    /// Only charts that were already added get a title, so call this after the Add*Chart methods,
    /// or it changes nothing.
    /// </summary>
    protected void SetChartTitles()
    {
        Ssc1ChartTitles();
        Ssc4ChartTitles();
    }

    private void Ssc4ChartTitles()
    {
        // This titles the SSC 1 switch-count chart, which is the input of SSC 4; it does nothing
        // if AddSsc1CountsChart was never called.
        if (_ssc1CountChartAreaVm == null) return;
        _ssc1CountChartAreaVm.Title = "SSC 1 Switch Counter over Time as Input of SSC 4";
    }

    private void Ssc1ChartTitles()
    {
        if (IntensityChartIsActive)
        {
            _intensityChart.Title = "Intensity Value over Time as Input of SSC 1";
        }

        if (AttenuationChartIsActive)
        {
            _attenuationChart.Title = "Attenuation Value over Time as Input of SSC 1";
        }
    }

    protected override void AddChartSlidersToCharts()
    {
        // intensity & attenuation value can be displayed if available
        if (DeviceModel.HasParameter<AttenuationValueParameter>() && AttenuationChartIsActive)
        {
            ChartHelper.AddAttenuationChartSlider(DeviceModel, _attenuationChart, IsMonitoringDoc);
        }

        if (DeviceModel.HasParameter<IntensityValueParameter>() && IntensityChartIsActive)
        {
            ChartHelper.AddIntensityChartSlider(DeviceModel, _intensityChart, IsMonitoringDoc);
        }

        // slider range, slider and setpoints in ssc 1 count chart
        if (_ssc1CountChartAreaVm == null) return;

        // Each SSC 4 set point is optional and stays null when the device model lacks it.
        Ssc4SetPoint1Parameter setPoint1 = null;
        Ssc4SetPoint2Parameter setPoint2 = null;
        if (DeviceModel.HasParameter<Ssc4SetPoint1Parameter>())
        {
            setPoint1 = DeviceModel.GetParameter<Ssc4SetPoint1Parameter>();
        }

        if (DeviceModel.HasParameter<Ssc4SetPoint2Parameter>())
        {
            setPoint2 = DeviceModel.GetParameter<Ssc4SetPoint2Parameter>();
        }

        // visibility condition
        Ssc4SwitchModeParameter ssc4SwitchMode = DeviceModel.GetParameter<Ssc4SwitchModeParameter>();
        // The switch mode picks which slider shows: Hysteresis or Window shows the two-handle
        // range slider, and SinglePoint shows the single switch-point slider.
        var switchModesWindowOrHysteresis = new List<Enum>
        {
            SscSwitchModeParameterBase.States.Hysteresis,
            SscSwitchModeParameterBase.States.Window
        };
        var windowOrHysteresisVisibilityCondition = new StateVisibilityCondition(ssc4SwitchMode, switchModesWindowOrHysteresis);
        var pointModeVisibilityCondition = new StateVisibilityCondition(ssc4SwitchMode, SscSwitchModeParameterBase.States.SinglePoint);

        // A range slider needs both set points: setPoint1 is the lower handle and setPoint2 the
        // upper. With IsLimitationByOtherSliderEnabled set, each handle is limited by the other.
        if (setPoint1 != null && setPoint2 != null)
        {
            var rangeSliderConfig = new ChartRangeSliderConfig
            {
                Orientation = SliderOrientation.Horizontal,
                TitleLowerSlider = setPoint1.Title,
                TitleUpperSlider = setPoint2.Title,
                ParameterLowerSlider = setPoint1,
                ParameterUpperSlider = setPoint2,
                VisibilityCondition = windowOrHysteresisVisibilityCondition,
                IsLimitationByOtherSliderEnabled = true,
                IsReadOnly = IsMonitoringDoc,
                IsBackgroundInsideFilled = true
            };
            // The shading inside or outside the band follows the SSC 4 polarity parameter, using
            // its High and Low states.
            _ssc1CountChartAreaVm.AddRangeSlider(rangeSliderConfig, true)
                .BindInnerOuterBandVisibilityToParameter(DeviceModel.GetParameter<Ssc4PolarityParameter>(), PolarityParameterBase.States.High, PolarityParameterBase.States.Low);
        }

        // When both set points exist, this adds a second slider on setPoint1. For example, in
        // Window mode only the range slider shows; in SinglePoint mode only this one does.
        if (setPoint1 != null)
        {
            var sliderConfig = new ChartSliderConfig
            {
                Orientation = SliderOrientation.Horizontal,
                Title = "Switch point",
                Parameter = setPoint1,
                VisibilityCondition = pointModeVisibilityCondition,
                IsReadOnly = IsMonitoringDoc,
                IsBackgroundLowerFilled = true
            };
            // Here the polarity sets which side of the single switch point, upper or lower, gets
            // the band shading.
            _ssc1CountChartAreaVm.AddSlider(sliderConfig).BindLowerUpperBandVisibilityToParameter(DeviceModel.GetParameter<Ssc4PolarityParameter>(), PolarityParameterBase.States.High, PolarityParameterBase.States.Low);
        }
    }

    /// <summary>
    /// Each call creates a new component and replaces the field, so the data-source and slider
    /// methods only use the chart added last.
    /// </summary>
    protected IBinaryLineOverTimeChartAreaViewModel AddSsc4BinarySignalChart()
    {
        var ssc4StateChartTitle = new ChartTitle("SSC 4 State over Time");
        _ssc4BinaryChart = AddDeviceDocComponent(_chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(ssc4StateChartTitle, CreateChartSettingSelector(ChartKeys.Ssc4Binary)));
        return _ssc4BinaryChart;
    }

    protected IBinaryLineOverTimeChartAreaViewModel AddSsc1BinarySignalChart()
    {
        var ssc1StateChartTitle = new ChartTitle("SSC 1 State over Time");
        _ssc1BinaryChart = AddDeviceDocComponent(_chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(ssc1StateChartTitle, CreateChartSettingSelector(ChartKeys.Ssc1Binary)));
        return _ssc1BinaryChart;
    }

    protected ILineOverTimeChartAreaViewModel AddIntensityOverTimeChart()
    {
        // Returns null when the device has no intensity parameter, so callers and
        // BindFunctionsOfTime must handle a missing chart.
        if (!DeviceModel.HasParameter<IntensityValueParameter>())
        {
            return null;
        }

        var intensity = DeviceModel.GetParameter<IntensityValueParameter>();
        if (intensity != null)
        {
            // The y axis takes its title, unit and Min/Max range from the parameter's own limiter.
            var yAxisConfig = new ChartAxisConfig(intensity.Title, intensity.Unit, intensity.Limiter.Min, intensity.Limiter.Max);
            var intensityChartTitle = new ChartTitle("Intensity Value over Time as Input of SSC 1");
            _intensityChart = AddDeviceDocComponent(_chartAreaFactory.CreateLineOverTimeChartAreaViewModel(intensityChartTitle, yAxisConfig, CreateChartSettingSelector(ChartKeys.IntensityValue)));
        }

        // If the parameter lookup returned null, this gives back whatever the field already held,
        // which may be null.
        return _intensityChart;
    }

    protected ILineOverTimeChartAreaViewModel AddAttenuationOverTimeChart()
    {
        // This looks up attenuation by the interface type, while AddChartSlidersToCharts checks
        // for the concrete AttenuationValueParameter type.
        if (!DeviceModel.HasParameter<IAttenuationValueParameter>())
        {
            return null;
        }

        var attenuation = DeviceModel.GetParameter<IAttenuationValueParameter>();
        if (attenuation != null)
        {
            var yAxisConfig = new ChartAxisConfig(attenuation.Title, attenuation.Unit, attenuation.Limiter.Min, attenuation.Limiter.Max);
            var attenuationChartTitle = new ChartTitle("Attenuation Value over Time as Input of SSC 1");
            _attenuationChart = AddDeviceDocComponent(_chartAreaFactory.CreateLineOverTimeChartAreaViewModel(attenuationChartTitle, yAxisConfig, CreateChartSettingSelector(ChartKeys.AttenuationValue)));
        }

        return _attenuationChart;
    }

    protected IBarOverTimeChartAreaViewModel AddSsc1CountsChart()
    {
        var ssc1SwitchCountTitle = new ChartTitle("SSC 1 Switch Counter over Time as Input of SSC 4");
        // Unlike the line charts, this bar chart gets two fixed numeric arguments instead of an
        // axis config taken from a parameter.
        _ssc1CountChartAreaVm = AddDeviceDocComponent(_chartAreaFactory.CreateBarOverTimeChartAreaViewModel(ssc1SwitchCountTitle, 1.0, 2147483.0, CreateChartSettingSelector(ChartKeys.Ssc1SwitchCount)));
        return _ssc1CountChartAreaVm;
    }

    /// <summary>
    /// Couples the time controls of two charts with TimeControls.All, but only when both exist. For
    /// example, if AddIntensityOverTimeChart returned null, no binding happens.
    /// </summary>
    protected void BindFunctionsOfTime(IHaveTimeControls chart1, IHaveTimeControls chart2)
    {
        if (chart1 != null && chart2 != null)
        {
            ChartUtils.BindFunctionOfTimeControlsReciprocal(chart1, chart2, TimeControls.All);
        }
    }

    protected void CreateSsc1SignalDataSource()
    {
        // Needs the SSC 1 state signal on the device model; the null-conditional below only skips
        // drawing when the chart was never added.
        var ssc1Signal = DeviceModel.GetSignal<Ssc1StateSignal>();
        var ssc1SwitchingDataSource = new BinaryOverTimeSignalDataSource(ssc1Signal, false);
        // Binary charts use SetGraph with a single graph named after the channel; the intensity
        // and attenuation charts use AddGraph with the parameter's title.
        _ssc1BinaryChart?.SetGraph("SSC 1", ssc1SwitchingDataSource, SignalColors.AlertColor);
    }

    protected void CreateSsc4SignalDataSource()
    {
        var ssc4Signal = DeviceModel.GetSignal<Ssc4StateSignal>();
        var ssc4SwitchingDataSource = new BinaryOverTimeSignalDataSource(ssc4Signal, false);
        _ssc4BinaryChart?.SetGraph("SSC 4", ssc4SwitchingDataSource, SignalColors.AlertColor);
    }

    protected void CreateSsc1CounterDataSource()
    {
        // The switch count comes straight from the parameter, with no HasParameter check like the
        // one the intensity and attenuation methods make.
        var ssc1SwitchCount = DeviceModel.GetParameter<Ssc1SwitchCountParameter>();
        var ssc1SwitchCountDataSource = new NumericOverTimeParameterDataSource(ssc1SwitchCount, null);
        _ssc1CountChartAreaVm?.SetGraph("SSC 1", ssc1SwitchCountDataSource, SignalColors.StationaryValueColor);
    }

    protected void CreateIntensityValueDataSource()
    {
        // This repeats the checks from AddIntensityOverTimeChart, so it is safe to call even when
        // that chart was not created.
        if (!DeviceModel.HasParameter<IntensityValueParameter>())
        {
            return;
        }

        var intensity = DeviceModel.GetParameter<IntensityValueParameter>();
        if (intensity != null)
        {
            var intensityDataSource = new NumericOverTimeParameterDataSource(intensity, null);
            _intensityChart?.AddGraph(intensity.Title, intensityDataSource, SignalColors.OkColor);
        }
    }

    protected void CreateAttenuationValueDataSource()
    {
        // It uses the same interface-type check as AddAttenuationOverTimeChart, so the data source
        // and its chart depend on the same parameter.
        if (!DeviceModel.HasParameter<IAttenuationValueParameter>())
        {
            return;
        }

        var attenuation = DeviceModel.GetParameter<IAttenuationValueParameter>();
        if (attenuation != null)
        {
            var attenuationDataSource = new NumericOverTimeParameterDataSource(attenuation, null);
            _attenuationChart?.AddGraph(attenuation.Title, attenuationDataSource, SignalColors.OkColor);
        }
    }
}
