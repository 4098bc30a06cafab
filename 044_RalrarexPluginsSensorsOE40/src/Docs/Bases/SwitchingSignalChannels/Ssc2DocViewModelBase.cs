/*
 * Specializes the switching-signal-channel document for SSC 2. It mirrors the SSC 1 document but
 * uses the SSC 2 state signal, set points, switch mode, polarity, chart key and help tip key, and
 * sorts second. IsMonitoringDoc picks the tabbed document it attaches to and makes its sliders
 * read-only in monitoring use. The sliders are added to the inherited _measurementValueChart,
 * which has to exist before AddChartSlidersToCharts runs.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

namespace Ralrarex.Plugins.Sensors.OE40.Docs.Bases.SwitchingSignalChannels;

public abstract class Ssc2DocViewModelBase : SscDocViewModelBase
{
    protected Ssc2DocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory, IHelpTipServiceAllocator helpTipServiceAllocator) : base(deviceModelManager, chartAreaFactory, helpTipServiceAllocator) => DisplayName = DocTitles.Ssc2;

    /// <summary>
    /// 1 places this document after the SSC 1 document, which returns 0.
    /// </summary>
    public override int SortingIndex => 1;

    /// <summary>
    /// The association rule is the same as for SSC 1, so both channel documents land in the same
    /// tabbed document for a given mode.
    /// </summary>
    public override bool IsAssociatedWithItem(IAssociableItem item) => !IsMonitoringDoc ? item is Parametrization.SubDocs.SscsParametrizationTabbedDocViewModel : item is Monitoring.SubDocs.SwitchingSignalChannels.SscsMonitoringTabbedDocViewModel;

    protected override void InitializeSscBinaryChart()
    {
        // The separate binary chart shows only the SSC 2 state, in the alert color, and is
        // registered under its own chart setting key.
        var title = new ChartTitle("SSC 2 State over Time");
        var dataSource = new BinaryOverTimeSignalDataSource(DeviceModel.GetSignal<Ssc2StateSignal>(), false);
        _helpTipServiceAllocator.Assign(title, "OE40.Ssc2StateOverTime");

        _sscBinaryLineChartAreaVm = AddDeviceDocComponent(_chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(title, CreateChartSettingSelector(ChartKeys.Ssc2Binary)));
        _sscBinaryLineChartAreaVm.SetGraph("SSC 2", dataSource, SignalColors.AlertColor);
    }


    protected override void AddChartSlidersToCharts()
    {
        // In Window switch mode the range slider spans SSC 2 set point 2 (lower handle) to set
        // point 1 (upper handle). It is read-only when this is a monitoring document.
        var setPointRangeSlider = new ChartRangeSliderConfig
        {
            Orientation = SliderOrientation.Vertical,
            IsBackgroundInsideFilled = true,
            ParameterLowerSlider = DeviceModel.GetParameter<Ssc2SetPoint2FloatParameter>(),
            ParameterUpperSlider = DeviceModel.GetParameter<Ssc2SetPoint1FloatParameter>(),
            VisibilityCondition = new StateVisibilityCondition(DeviceModel.GetParameter<Ssc2SwitchModeParameter>(), SscSwitchModeParameterBase.States.Window),
            IsReadOnly = IsMonitoringDoc
        };

        // In HysteresisPlus mode only the single slider on SSC 2 set point 1 is shown. Both
        // configs share set point 1, and the SSC 2 switch mode decides which one is visible.
        var setPointSlider = new ChartSliderConfig
        {
            Orientation = SliderOrientation.Vertical,
            Title = "Switch point",
            Parameter = DeviceModel.GetParameter<Ssc2SetPoint1FloatParameter>(),
            VisibilityCondition = new StateVisibilityCondition(DeviceModel.GetParameter<Ssc2SwitchModeParameter>(), SscSwitchModeParameterBase.States.HysteresisPlus),
            IsReadOnly = IsMonitoringDoc
        };

        var sscSetpointSlider = _measurementValueChart.AddSlider(setPointSlider);
        var sscSetPointRange = _measurementValueChart.AddRangeSlider(setPointRangeSlider, true);
        var ppSSC2Polarity = DeviceModel.GetParameter<Ssc2PolarityParameter>();

        // The band shading follows the SSC 2 polarity parameter, not the SSC 1 one. The range
        // slider toggles inner and outer bands, and the single slider toggles lower and upper
        // bands, between the NC and NO states.
        sscSetPointRange.BindInnerOuterBandVisibilityToParameter(ppSSC2Polarity, PolarityParameterBase.States.NC, PolarityParameterBase.States.NO);
        sscSetpointSlider.BindLowerUpperBandVisibilityToParameter(ppSSC2Polarity, PolarityParameterBase.States.NC, PolarityParameterBase.States.NO);
    }
}
