/*
 * Builds the SSC 2 document: the inherited process value chart plus a binary chart of the SSC 2
 * state signal, with set point sliders on the process value chart. The binary chart is created
 * before the base initialization, and the time controls of both charts are bound together
 * afterwards. The sliders cover only the Double and WindowCmp switch modes, and there is no Modulo
 * range slider as in the SSC 1 document. Polarity drives which bands the sliders show, and
 * IsMonitoringDoc makes the sliders read-only and selects the tab container the document belongs
 * to.
 */
using System;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using Caliburn.Micro;
using JetBrains.Annotations;

#nullable enable

namespace Ralrarex.Plugins.Sensors.SELTETOR.Docs.Bases.SwitchingSignalChannels
{
    public abstract class Ssc2DocViewModelBase : ProcessValueChartDocViewModelBase, IHaveSubTitle
    {
        #region Fields

        private readonly IChartAreaFactory _chartAreaFactory;
        /// <summary>
        /// Holds null until InitializeSsc2BinaryChart runs, even though the null! initializer hides
        /// that, and AddValueOverTimeGraphsToCharts dereferences it.
        /// </summary>
        private IBinaryLineOverTimeChartAreaViewModel _sscBinaryChart = null!;

        #endregion

        #region Constructors

        protected Ssc2DocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) :
            base(deviceModelManager, chartAreaFactory)
        {
            _chartAreaFactory = chartAreaFactory;

            DisplayName = DocTitles.Ssc2;
        }

        #endregion

        #region Properties

        [NotNull]
        public string SubTitle => "Force & Strain";

        /// <summary>
        /// Set to 1, one above the SSC 1 document's 0.
        /// </summary>
        public override int SortingIndex => 1;

        protected override string ProcessValueChartTitleAppendix => "as Input of SSC 2";

        #endregion

        #region Interface Implementations

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            // Outside monitoring, only the parametrization SSC tab container matches; in
            // monitoring, only the monitoring one; any other item gives false.
            return !IsMonitoringDoc ? item is Parametrization.SubDocs.SwitchingSignalChannels.SscsParametrizationTabbedDocViewModel : item is Monitoring.SubDocs.SwitchingSignalChannels.SscsMonitoringTabbedDocViewModel;
        }

        #endregion

        #region Methods

        protected override void InitializeDeviceDocComponents()
        {
            // Must precede any call to AddValueOverTimeGraphsToCharts, which writes into the field
            // this creates.
            InitializeSsc2BinaryChart();

            base.InitializeDeviceDocComponents();

            // Binds all time controls of both charts to each other; a chart not implementing
            // IHaveTimeControls arrives as null through the as cast.
            ChartUtils.BindFunctionOfTimeControlsReciprocal(ProcessValueChart as IHaveTimeControls, _sscBinaryChart as IHaveTimeControls, TimeControls.All);
        }
        
        protected override void AddValueOverTimeGraphsToCharts()
        {
            base.AddValueOverTimeGraphsToCharts();

            // The SSC 2 state signal goes onto the separate binary chart in the alert color, after
            // the base graphs.
            var source = new BinaryOverTimeSignalDataSource(DeviceModel.GetSignal<Ssc2StateSignal>());
            _sscBinaryChart.SetGraph("SSC 2", source, SignalColors.AlertColor);
        }

        protected override void AddChartSlidersToCharts()
        {
            // Set point 2 backs the lower handle and set point 1 the upper handle and the single
            // slider.
            var lower = DeviceModel.GetParameter<Ssc2SetPoint2Parameter>();
            var upper = DeviceModel.GetParameter<Ssc2SetPoint1Parameter>();
            var switchMode = DeviceModel.GetParameter<Ssc2SwitchModeParameter>();

            // Each condition shows its slider only in one switch mode state, so the Double range
            // slider and the WindowCmp single slider never show together.
            var isDoubleMode = new StateVisibilityCondition(switchMode, SscSwitchModeParameterBase.States.Double);
            var isAlwaysOnMode = new StateVisibilityCondition(switchMode, SscSwitchModeParameterBase.States.WindowCmp);

            // Despite its name, this config is the Double-mode range slider, matching rangeRed in
            // the SSC 1 document.
            var rangeGreen = new ChartRangeSliderConfig
            {
                Orientation = SliderOrientation.Vertical,
                TitleLowerSlider = "Switch point 2",
                TitleUpperSlider = "Switch point 1",
                ParameterLowerSlider = lower,
                ParameterUpperSlider = upper,
                VisibilityCondition = isDoubleMode,
                IsLimitationByOtherSliderEnabled = false,
                IsReadOnly = IsMonitoringDoc
            };
            
            var slider = new ChartSliderConfig
            {
                Orientation = SliderOrientation.Vertical,
                Title = "Switch point",
                Parameter = upper,
                VisibilityCondition = isAlwaysOnMode,
                IsReadOnly = IsMonitoringDoc
            };

            // The single slider is added before the range slider here, the reverse of the SSC 1
            // order.
            var tripleSlider = ProcessValueChart!.AddSlider(slider);
            var lowerUpperDoubleSlider = ProcessValueChart.AddRangeSlider(rangeGreen);

            var polarity = DeviceModel.GetParameter<Ssc2PolarityParameter>();
            // The inner and outer bands follow PushPull then PullPush, while the single slider's
            // lower and upper bands take those states in swapped order.
            lowerUpperDoubleSlider.BindInnerOuterBandVisibilityToParameter(polarity, PolarityParameterBase.States.PushPull, PolarityParameterBase.States.PullPush);
            tripleSlider.BindLowerUpperBandVisibilityToParameter(polarity, PolarityParameterBase.States.PullPush, PolarityParameterBase.States.PushPull);
        }

        private void InitializeSsc2BinaryChart()
        {
            var title = new ChartTitle("SSC 2 State over Time");

            // The chart is registered through AddDeviceDocComponent, and its settings are chosen
            // by the Ssc2Binary chart key.
            _sscBinaryChart = AddDeviceDocComponent(_chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(title, CreateChartSettingSelector(ChartKeys.Ssc2Binary)));
        }

        #endregion
    }
}
