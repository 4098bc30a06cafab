/*
 * Serves as the shared view model for a device's switching-signal-channel documents, in both
 * monitoring and parametrization form. The IsMonitoringDoc flag decides two things: which tabbed
 * document item the view model associates with, and whether chart sliders are read-only.
 * AddChartSlidersToChart adds a switch-point slider to a chart. When a second set point exists, it
 * also adds two range sliders whose visibility follows the switch-mode parameter.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Plugins.Sensors.OTxxx.Docs.Monitoring.SubDocs.SwitchingSignalChannels;
using Ralrarex.Plugins.Sensors.OTxxx.Docs.Parametrization.SubDocs.SwitchingSignalChannels;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

namespace Ralrarex.Plugins.Sensors.OTxxx.Docs.Bases.SwitchingSignalChannels;

public abstract class
    SscDocViewModelBase : DeviceDocBaseViewModel<OTxxxDeviceModelBase>, IHaveSubTitle
{
    protected readonly IChartAreaFactory ChartAreaFactory;
    private string _subTitle;
    /// <summary>
    /// Defaults to false, so a subclass counts as parametrization unless it sets this. Set it
    /// before calling AddChartSlidersToChart, because its value is copied into each slider config
    /// when the slider is created.
    /// </summary>
    protected bool IsMonitoringDoc = false;

    protected SscDocViewModelBase(IDeviceModelManager deviceModelManager,
        IChartAreaFactory chartAreaFactory) : base(deviceModelManager)
    {
        ChartAreaFactory = chartAreaFactory;
    }

    public string SubTitle
    {
        get { return _subTitle; }
        protected set { Set(ref _subTitle, value); }
    }

    /// <summary>
    /// A monitoring doc matches only the monitoring tabbed item, and any other doc matches only the
    /// parametrization tabbed item.
    /// </summary>
    public override bool IsAssociatedWithItem(IAssociableItem item)
    {
        return IsMonitoringDoc
            ? item is SscsMonitoringTabbedDocViewModel
            : item is SscsParametrizationTabbedDocViewModel;
    }

    protected void AddChartSlidersToChart(IChartAreaViewModel chart, IPolarityParameter polarityPara,
        ISscSwitchModeParameter switchModePara,
        ISscSetPointParameter setPoint1Para, ISscSetPointParameter? setPoint2Para)
    {
        // The single switch-point slider is visible only while the switch mode is in the
        // SinglePointAsRange state.
        var singlePointAsRangeVisibilityCondition = new StateVisibilityCondition(switchModePara,
            SscSwitchModeParameterBase.States.SinglePointAsRange);

        // The two polarity band states are bound to the slider's lower and upper band visibility.
        chart.AddSlider(new ChartSliderConfig()
        {
            Orientation = SliderOrientation.Horizontal,
            Title = "Switch point",
            Parameter = setPoint1Para,
            VisibilityCondition = singlePointAsRangeVisibilityCondition,
            IsReadOnly = IsMonitoringDoc
        }).BindLowerUpperBandVisibilityToParameter(polarityPara,
            PolarityParameterBase.States.LargerThanBand,
            PolarityParameterBase.States.SmallerThanBand);

        // Without a second set point, the chart gets only the single slider, and the Window and
        // FDWMode states get no sliders.
        if (setPoint2Para is null)
        {
            return;
        }

        var wdwModeBandVisibilityCondition = new StateVisibilityCondition(switchModePara,
            SscSwitchModeParameterBase.States.Window);

        var fdwModeBandVisibilityCondition =
            new StateVisibilityCondition(switchModePara, SscSwitchModeParameterBase.States.FDWMode);

        // Both range sliders use set point 2 as the lower handle and set point 1 as the upper
        // handle; they differ only in which switch-mode state makes them visible.
        chart.AddRangeSlider(new ChartRangeSliderConfig()
        {
            Orientation = SliderOrientation.Horizontal,
            ParameterLowerSlider = setPoint2Para,
            ParameterUpperSlider = setPoint1Para,
            VisibilityCondition = fdwModeBandVisibilityCondition,
            IsLimitationByOtherSliderEnabled = false,
            IsReadOnly = IsMonitoringDoc
        }, true);

        // Only the Window-mode range slider binds its inner and outer band visibility to the
        // polarity states.
        chart.AddRangeSlider(new ChartRangeSliderConfig()
        {
            Orientation = SliderOrientation.Horizontal,
            ParameterLowerSlider = setPoint2Para,
            ParameterUpperSlider = setPoint1Para,
            VisibilityCondition = wdwModeBandVisibilityCondition,
            IsLimitationByOtherSliderEnabled = false,
            IsReadOnly = IsMonitoringDoc
        }, true).BindInnerOuterBandVisibilityToParameter(polarityPara,
            PolarityParameterBase.States.LargerThanBand,
            PolarityParameterBase.States.SmallerThanBand);
    }
}
