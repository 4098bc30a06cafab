/*
 * Builds the SSC 1 document: the inherited process value chart plus a separate binary chart of the
 * SSC 1 state signal, with set point sliders on the process value chart.
 * InitializeDeviceDocComponents creates the binary chart, runs the base setup, then binds the time
 * controls of both charts to each other. AddValueOverTimeGraphsToCharts plots the state signal on
 * the binary chart. AddChartSlidersToCharts places set point sliders whose visibility follows the
 * switch mode and whose bands follow the polarity. IsMonitoringDoc decides both whether the
 * sliders are read-only and which tab container the document belongs to.
 */
using System;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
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
    public abstract class Ssc1DocViewModelBase : ProcessValueChartDocViewModelBase, IHaveSubTitle
    {
        #region Fields

        private readonly IChartAreaFactory _chartAreaFactory;
        /// <summary>
        /// Stays null until InitializeSsc1BinaryChart assigns it, despite the null! initializer, so
        /// AddValueOverTimeGraphsToCharts, which dereferences it, must not run before that.
        /// </summary>
        private IBinaryLineOverTimeChartAreaViewModel _sscBinaryChart = null!;

        #endregion

        #region Constructors

        protected Ssc1DocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) :
            base(deviceModelManager, chartAreaFactory)
        {
            _chartAreaFactory = chartAreaFactory;

            DisplayName = DocTitles.Ssc1;
        }

        #endregion

        #region Properties

        [NotNull]
        public string SubTitle => "Force & Strain";

        /// <summary>
        /// Set to 0 here, while the SSC 2 document uses 1.
        /// </summary>
        public override int SortingIndex => 0;

        protected override string ProcessValueChartTitleAppendix => "as Input of SSC 1";

        #endregion

        #region Interface Implementations

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            // A parametrization doc matches only the parametrization SSC tab container, and a
            // monitoring doc matches only the monitoring one; every other item gives false.
            return !IsMonitoringDoc ? item is Parametrization.SubDocs.SwitchingSignalChannels.SscsParametrizationTabbedDocViewModel : item is Monitoring.SubDocs.SwitchingSignalChannels.SscsMonitoringTabbedDocViewModel;
        }

        #endregion

        #region Methods

        protected override void InitializeDeviceDocComponents()
        {
            // Runs before the base call so the field is set before AddValueOverTimeGraphsToCharts
            // can write into it.
            InitializeSsc1BinaryChart();

            base.InitializeDeviceDocComponents();

            // Binds every time control of the process value chart and the binary chart to each
            // other; the as casts yield null for a chart that does not implement
            // IHaveTimeControls.
            ChartUtils.BindFunctionOfTimeControlsReciprocal(ProcessValueChart as IHaveTimeControls, _sscBinaryChart as IHaveTimeControls, TimeControls.All);
        }

        protected override void AddValueOverTimeGraphsToCharts()
        {
            // The base graphs come first, then the SSC 1 state is drawn on the binary chart in the
            // alert color.
            base.AddValueOverTimeGraphsToCharts();

            var source = new BinaryOverTimeSignalDataSource(DeviceModel.GetSignal<Ssc1StateSignal>());
            _sscBinaryChart.SetGraph("SSC 1", source, SignalColors.AlertColor);
        }

        protected override void AddChartSlidersToCharts()
        {
            // Set point 2 feeds the lower handle and set point 1 the upper one, matching the
            // slider titles below.
            var lower = DeviceModel.GetParameter<Ssc1SetPoint2Parameter>();
            var upper = DeviceModel.GetParameter<Ssc1SetPoint1Parameter>();
            var switchMode = DeviceModel.GetParameter<Ssc1SwitchModeParameter>();

            // Each condition ties a slider to one state of the same switch mode parameter, so at
            // most one of the three sliders shows at a time: Modulo and Double each get a
            // two-handle range slider, and WindowCmp gets a single slider on set point 1.
            var isModuloMode = new StateVisibilityCondition(switchMode, SscSwitchModeParameterBase.States.Modulo);
            var isDoubleMode = new StateVisibilityCondition(switchMode, SscSwitchModeParameterBase.States.Double);
            var isAlwaysOnMode = new StateVisibilityCondition(switchMode, SscSwitchModeParameterBase.States.WindowCmp);

            // Identical to rangeRed except for its visibility condition; monitoring docs get
            // read-only handles.
            var rangeGreen = new ChartRangeSliderConfig
            {
                Orientation = SliderOrientation.Vertical,
                TitleLowerSlider = "Switch point 2",
                TitleUpperSlider = "Switch point 1",
                ParameterLowerSlider = lower,
                ParameterUpperSlider = upper,
                VisibilityCondition = isModuloMode,
                IsLimitationByOtherSliderEnabled = false,
                IsReadOnly = IsMonitoringDoc
            };

            var rangeRed = new ChartRangeSliderConfig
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

            // The return value of this Modulo range slider is dropped, so no polarity binding
            // applies to it.
            ProcessValueChart!.AddRangeSlider(rangeGreen);
            var lowerUpperDoubleSlider = ProcessValueChart.AddRangeSlider(rangeRed);
            var tripleSlider = ProcessValueChart.AddSlider(slider);

            var polarity = DeviceModel.GetParameter<Ssc1PolarityParameter>();
            // The Double-mode range slider binds its inner and outer bands to PushPull and
            // PullPush in that order, while the single slider binds its lower and upper bands with
            // the two states swapped.
            lowerUpperDoubleSlider.BindInnerOuterBandVisibilityToParameter(polarity, PolarityParameterBase.States.PushPull, PolarityParameterBase.States.PullPush);
            tripleSlider.BindLowerUpperBandVisibilityToParameter(polarity, PolarityParameterBase.States.PullPush, PolarityParameterBase.States.PushPull);
        }

        private void InitializeSsc1BinaryChart()
        {
            var title = new ChartTitle("SSC 1 State over Time");

            // The chart is registered through AddDeviceDocComponent, and its settings are selected
            // by the Ssc1Binary chart key.
            _sscBinaryChart = AddDeviceDocComponent(_chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(title, CreateChartSettingSelector(ChartKeys.Ssc1Binary)));
        }

        #endregion
    }
}
