/*
 * Specializes the switching-signal-channel document for SSC 1. It names the document, sorts it
 * first, builds a binary state chart for the SSC 1 state signal and places the SSC 1 set point
 * sliders on the inherited measurement chart. IsMonitoringDoc decides which tabbed document it
 * attaches to, and the same flag makes the sliders read-only in monitoring use.
 * AddChartSlidersToCharts dereferences _measurementValueChart, so the measurement chart has to be
 * created before it runs.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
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


namespace Ralrarex.Plugins.Sensors.OE40.Docs.Bases.SwitchingSignalChannels
{
    public abstract class Ssc1DocViewModelBase : SscDocViewModelBase
    {
        protected Ssc1DocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory, IHelpTipServiceAllocator helpTipServiceAllocator) : base(deviceModelManager, chartAreaFactory, helpTipServiceAllocator) => DisplayName = DocTitles.Ssc1;

        /// <summary>
        /// 0 places this document before the SSC 2 document, which returns 1.
        /// </summary>
        public override int SortingIndex => 0;

        /// <summary>
        /// A parametrization instance attaches only to the SSC parametrization tabbed document, and
        /// a monitoring instance only to the SSC monitoring tabbed document.
        /// </summary>
        public override bool IsAssociatedWithItem(IAssociableItem item) => !IsMonitoringDoc ? item is Parametrization.SubDocs.SscsParametrizationTabbedDocViewModel : item is Monitoring.SubDocs.SwitchingSignalChannels.SscsMonitoringTabbedDocViewModel;

        protected override void InitializeSscBinaryChart()
        {
            // Besides the shared measurement chart, a separate binary chart shows the SSC 1 state.
            // It is drawn in the alert color and stored in _sscBinaryLineChartAreaVm.
            var title = new ChartTitle("SSC 1 State over Time");
            var dataSource = new BinaryOverTimeSignalDataSource(DeviceModel.GetSignal<Ssc1StateSignal>(), false);
            _helpTipServiceAllocator.Assign(title, "OE40.Ssc1StateOverTime");

            _sscBinaryLineChartAreaVm = AddDeviceDocComponent(_chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(title, CreateChartSettingSelector(ChartKeys.Ssc1Binary)));
            _sscBinaryLineChartAreaVm.SetGraph("SSC 1", dataSource, SignalColors.AlertColor);
        }


        protected override void AddChartSlidersToCharts()
        {
            // In Window switch mode a range slider is shown, with set point 2 as the lower handle
            // and set point 1 as the upper handle. IsReadOnly is copied from IsMonitoringDoc when
            // the config is built.
            var setPointRangeSlider = new ChartRangeSliderConfig
            {
                Orientation = SliderOrientation.Vertical,
                IsBackgroundInsideFilled = true,
                ParameterLowerSlider = DeviceModel.GetParameter<Ssc1SetPoint2FloatParameter>(),
                ParameterUpperSlider = DeviceModel.GetParameter<Ssc1SetPoint1FloatParameter>(),
                VisibilityCondition = new StateVisibilityCondition(DeviceModel.GetParameter<Ssc1SwitchModeParameter>(), SscSwitchModeParameterBase.States.Window),
                IsReadOnly = IsMonitoringDoc,
            };

            // In HysteresisPlus mode a single slider on set point 1 is shown instead. Set point 1
            // therefore backs both configs, and the SSC 1 switch mode decides which of them is
            // visible.
            var setPointSlider = new ChartSliderConfig
            {
                Orientation = SliderOrientation.Vertical,
                Title = "Switch point",
                Parameter = DeviceModel.GetParameter<Ssc1SetPoint1FloatParameter>(),
                VisibilityCondition = new StateVisibilityCondition(DeviceModel.GetParameter<Ssc1SwitchModeParameter>(), SscSwitchModeParameterBase.States.HysteresisPlus),
                IsReadOnly = IsMonitoringDoc,
            };

            var sscSetpointSlider = _measurementValueChart.AddSlider(setPointSlider);
            var sscSetPointRange = _measurementValueChart.AddRangeSlider(setPointRangeSlider, true);
            var ppSscPolaritySetting = DeviceModel.GetParameter<Ssc1PolarityParameter>();

            // Both sliders switch their shaded bands with the SSC 1 polarity parameter. The range
            // slider toggles inner and outer bands, and the single slider toggles lower and upper
            // bands, between the NC and NO states.
            sscSetPointRange.BindInnerOuterBandVisibilityToParameter(ppSscPolaritySetting, PolarityParameterBase.States.NC, PolarityParameterBase.States.NO);
            sscSetpointSlider.BindLowerUpperBandVisibilityToParameter(ppSscPolaritySetting, PolarityParameterBase.States.NC, PolarityParameterBase.States.NO);
        }
    }
}
