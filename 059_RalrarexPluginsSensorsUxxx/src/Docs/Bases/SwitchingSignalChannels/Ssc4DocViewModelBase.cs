/*
 * Shows an SSC 4 document with two charts: the SSC 4 binary state over time, and a bar chart of
 * the switch counter that SSC 4 takes as input, which comes from either SSC 1 or SSC 2.
 * InitializeDeviceDocComponents caches the MDC source and SSC 4 source-selection parameters and
 * creates both charts. ActivateContent, AddValueOverTimeGraphsToCharts and every change of the
 * source selection run ConfigureSwitchCountChart. That method uses the chart title as shared state
 * to decide whether the switch-count graph must be rebuilt for the other SSC.
 * AddChartSlidersToCharts puts switch-point sliders on the switch-count chart, shown according to
 * the SSC 4 switch mode and polarity.
 */
using System.Linq;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Visuals.ChartArea;
using Autofac;
using Ralrarex.Visuals.ChartArea.Configuration;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Common.Interfaces;
using System;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;

namespace Ralrarex.Plugins.Sensors.Uxxx.Docs.Bases.SwitchingSignalChannels
{
    /// <summary>
    /// Derived classes set IsMonitoringDoc. That choice decides which tabbed document this one
    /// belongs to, and whether its sliders can be edited.
    /// </summary>
    public abstract class Ssc4DocViewModelBase : DeviceDocBaseViewModel<Uxxx.Bases.UxxxDeviceModelBase>, IHaveSubTitle
    {
        /// <summary>
        /// The switch-count chart's title is compared with this string and the SSC 2 one to tell
        /// which source the chart currently shows, so the title must only be set through these
        /// constants.
        /// </summary>
        private const string Ssc1SwitchCountChartTitle = "SSC 1 Switch Counter over Time as Input of SSC 4";

        private const string Ssc2SwitchCountChartTitle = "SSC 2 Switch Counter over Time as Input of SSC 4";

        private readonly IChartAreaFactory _chartAreaFactory;

        protected bool IsMonitoringDoc;

        private ILongParameter _mdcSourceParameter;

        private IBinaryLineOverTimeChartAreaViewModel _ssc4BinaryChart;

        private ISsc4SourceSelectionParameter _ssc4SourceSelectionParameter;

        private IBarOverTimeChartAreaViewModel _sscSwitchCountChart;

        /// <summary>
        /// Starts as the SSC 1 count title. UpdateSubTitle replaces it on each activation and on
        /// each source-selection change.
        /// </summary>
        private string _subTitle = DocTitles.Ssc1Count;

        protected Ssc4DocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(
            deviceModelManager)
        {
            _chartAreaFactory = chartAreaFactory;
        }

        public override string DisplayName => DocTitles.Ssc4;

        public string SubTitle
        {
            get => _subTitle;
            protected set => Set(ref _subTitle, value);
        }

        /// <summary>
        /// Asks the device model for the concrete source-selection parameter each time, not the
        /// cached interface field, so it also works before InitializeDeviceDocComponents has run.
        /// </summary>
        private bool Ssc1SwitchCountIsActive =>
            DeviceModel.GetParameter<Ssc4SourceSelectionParameter>().IsStateActive(
                Ssc4SourceSelectionParameter.States.Ssc1SwitchCounter);

        private bool Ssc2SwitchCountIsActive => DeviceModel.GetParameter<Ssc4SourceSelectionParameter>().IsStateActive(
            Ssc4SourceSelectionParameter.States.Ssc2SwitchCounter);

        public override int SortingIndex => 2;

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            // A parametrization doc belongs to the parametrization SSC tab view, and a monitoring
            // doc belongs to the monitoring one.
            if (!IsMonitoringDoc)
            {
                return item is Parametrization.SubDocs.SwitchingSignalChannels.SscsParametrizationTabbedDocViewModel;
            }

            return item is Monitoring.SubDocs.SwitchingSignalChannels.SscsMonitoringTabbedDocViewModel;
        }

        /// <summary>
        /// Needs InitializeDeviceDocComponents to have run first, because _sscSwitchCountChart and
        /// _ssc4SourceSelectionParameter are dereferenced here without a null check.
        /// </summary>
        protected override void ActivateContent()
        {
            ConfigureSwitchCountChart();
            UpdateSubTitle();
            // Removing the handler before adding it keeps exactly one subscription when the
            // content is activated more than once.
            _ssc4SourceSelectionParameter.ValueChanged -= Ssc4SourceSelectionParameter_ValueChanged;
            _ssc4SourceSelectionParameter.ValueChanged += Ssc4SourceSelectionParameter_ValueChanged;
            base.ActivateContent();
        }

        protected override void DeactivateContent()
        {
            base.DeactivateContent();
            // The guard allows deactivation before the components were ever initialized.
            if (_ssc4SourceSelectionParameter != null)
            {
                _ssc4SourceSelectionParameter.ValueChanged -= Ssc4SourceSelectionParameter_ValueChanged;
            }
        }

        /// <summary>
        /// Both parameters are cached before the charts are built, because the switch-count
        /// configuration later reads _mdcSourceParameter.
        /// </summary>
        protected override void InitializeDeviceDocComponents()
        {
            _mdcSourceParameter = DeviceModel.GetParameter<IMdcSourceParameter>();
            _ssc4SourceSelectionParameter = DeviceModel.GetParameter<ISsc4SourceSelectionParameter>();
            InitializeSsc4BinaryChart();
            InitializeSwitchCountChart();
            // Runs only after both charts exist, since it takes both as arguments.
            ChartUtils.BindFunctionOfTimeControlsReciprocal(_sscSwitchCountChart, _ssc4BinaryChart);
        }

        protected override void AddValueOverTimeGraphsToCharts()
        {
            BinaryOverTimeSignalDataSource ssc4StateDataSource = new BinaryOverTimeSignalDataSource(
                DeviceModel.GetSignal<Ssc4StateSignal>());
            _ssc4BinaryChart.SetGraph(
                "SSC 4",
                ssc4StateDataSource,
                SignalColors.AlertColor);
            // Rebuilds the switch-count graph here as well, so the chart matches the current
            // source selection once the graphs are added. If the title already matches the active
            // source, nothing is rebuilt.
            ConfigureSwitchCountChart();
        }

        protected override void AddChartSlidersToCharts()
        {
            // Builds four sliders, and each is shown only in one switch mode: the combined range
            // slider in Range mode, the single "Switch point" slider in Positive mode, and the
            // separate upper and lower sliders in Window mode. Set point 1 drives the upper or
            // single slider, and set point 2 drives the lower one.
            Ssc4SetPoint2Parameter setPoint2Parameter = DeviceModel.GetParameter<Ssc4SetPoint2Parameter>();
            Ssc4SetPoint1Parameter setPoint1Parameter = DeviceModel.GetParameter<Ssc4SetPoint1Parameter>();
            Ssc4SwitchModeParameter switchModeParameter = DeviceModel.GetParameter<Ssc4SwitchModeParameter>();
            StateVisibilityCondition rangeSwitchModeVisibilityCondition = new(
                switchModeParameter,
                SscSwitchModeParameterBase.States.Range);
            StateVisibilityCondition limitSwitchModeVisibilityCondition = new(
                switchModeParameter,
                SscSwitchModeParameterBase.States.Positive);
            StateVisibilityCondition windowSwitchModeVisibilityCondition = new(
                switchModeParameter,
                SscSwitchModeParameterBase.States.Window);
            // IsLimitationByOtherSliderEnabled is false, so the two handles of the range slider
            // are not limited by each other's position.
            ChartRangeSliderConfig combinedSliderConfig = new()
            {
                Orientation = SliderOrientation.Vertical,
                TitleLowerSlider = "Switch point 2",
                TitleUpperSlider = "Switch point 1",
                ParameterLowerSlider = setPoint2Parameter,
                ParameterUpperSlider = setPoint1Parameter,
                VisibilityCondition = rangeSwitchModeVisibilityCondition,
                IsLimitationByOtherSliderEnabled = false,
                IsReadOnly = IsMonitoringDoc
            };
            ChartSliderConfig positiveSliderConfig = new()
            {
                Orientation = SliderOrientation.Vertical,
                Title = "Switch point",
                Parameter = setPoint1Parameter,
                VisibilityCondition = limitSwitchModeVisibilityCondition,
                IsReadOnly = IsMonitoringDoc
            };
            ChartSliderConfig upperSliderConfig = new()
            {
                Orientation = SliderOrientation.Vertical,
                Title = "Switch point 1",
                Parameter = setPoint1Parameter,
                VisibilityCondition = windowSwitchModeVisibilityCondition,
                IsBackgroundUpperFilled = true,
                IsReadOnly = IsMonitoringDoc
            };
            ChartSliderConfig lowerSliderConfig = new()
            {
                Orientation = SliderOrientation.Vertical,
                Title = "Switch point 2",
                Parameter = setPoint2Parameter,
                VisibilityCondition = windowSwitchModeVisibilityCondition,
                IsBackgroundUpperFilled = true,
                IsReadOnly = IsMonitoringDoc
            };
            IChartSlider lowerSlider = _sscSwitchCountChart.AddSlider(lowerSliderConfig);
            IChartRangeSlider rangeSlider = _sscSwitchCountChart.AddRangeSlider(combinedSliderConfig);
            IChartSlider upperSlider = _sscSwitchCountChart.AddSlider(upperSliderConfig);
            IChartSlider positiveSlider = _sscSwitchCountChart.AddSlider(positiveSliderConfig);
            // Checks whether any state the device offers for SSC 4 polarity has the
            // PositiveInverse flag. If one does, the band visibility of every slider follows the
            // inverse polarity states. Otherwise it follows the normal ones.
            if (DeviceModel.GetParameter<Ssc4PolarityParameter>().EnumDeviceStates().Any(
                    x => x.Flag is PolarityParameterBase.States
                             and PolarityParameterBase.States.PositiveInverse))
            {
                rangeSlider.BindInnerOuterBandVisibilityToParameter(
                    DeviceModel.GetParameter<Ssc4PolarityParameter>(),
                    PolarityParameterBase.States.PositiveInverse,
                    PolarityParameterBase.States.NegativeInverse);
                upperSlider.BindLowerUpperBandVisibilityToParameter(
                    DeviceModel.GetParameter<Ssc4PolarityParameter>(),
                    PolarityParameterBase.States.PositiveInverse,
                    PolarityParameterBase.States.NegativeInverse);
                lowerSlider.BindLowerUpperBandVisibilityToParameter(
                    DeviceModel.GetParameter<Ssc4PolarityParameter>(),
                    PolarityParameterBase.States.PositiveInverse,
                    PolarityParameterBase.States.NegativeInverse);
                positiveSlider.BindLowerUpperBandVisibilityToParameter(
                    DeviceModel.GetParameter<Ssc4PolarityParameter>(),
                    PolarityParameterBase.States.PositiveInverse,
                    PolarityParameterBase.States.NegativeInverse);
            }
            else
            {
                rangeSlider.BindInnerOuterBandVisibilityToParameter(
                    DeviceModel.GetParameter<Ssc4PolarityParameter>(),
                    PolarityParameterBase.States.PositiveNormal,
                    PolarityParameterBase.States.NegativeNormal);
                upperSlider.BindLowerUpperBandVisibilityToParameter(
                    DeviceModel.GetParameter<Ssc4PolarityParameter>(),
                    PolarityParameterBase.States.PositiveNormal,
                    PolarityParameterBase.States.NegativeNormal);
                lowerSlider.BindLowerUpperBandVisibilityToParameter(
                    DeviceModel.GetParameter<Ssc4PolarityParameter>(),
                    PolarityParameterBase.States.PositiveNormal,
                    PolarityParameterBase.States.NegativeNormal);
                positiveSlider.BindLowerUpperBandVisibilityToParameter(
                    DeviceModel.GetParameter<Ssc4PolarityParameter>(),
                    PolarityParameterBase.States.PositiveNormal,
                    PolarityParameterBase.States.NegativeNormal);
            }
        }

        /// <summary>
        /// Its chart settings are chosen by the fixed key ChartKeys.Ssc4Binary.
        /// </summary>
        private void InitializeSsc4BinaryChart()
        {
            ChartTitle chartTitle = new("SSC 4 State over Time");
            _ssc4BinaryChart =
                AddDeviceDocComponent(
                    _chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(
                        chartTitle,
                        CreateChartSettingSelector(
                            ChartKeys.Ssc4Binary)));
        }

        private void InitializeSwitchCountChart()
        {
            // The empty title matches neither source constant, so the first
            // ConfigureSwitchCountChart call always clears the chart and builds a graph.
            ChartTitle chartTitle = new(string.Empty);
            // The settings key is chosen once, from the source active at creation time. A later
            // change of the source selection changes the graph and title, but not this selector.
            IChartSettingSelector settingsSelector = CreateChartSettingSelector(
                Ssc1SwitchCountIsActive ? ChartKeys.Ssc1Count : ChartKeys.Ssc2Count);
            _sscSwitchCountChart = AddDeviceDocComponent(
                _chartAreaFactory.CreateBarOverTimeChartAreaViewModel(
                    chartTitle,
                    1,
                    2147483,
                    settingsSelector));
        }

        /// <summary>
        /// Keeps the graph and the subtitle in step with the newly selected SSC 4 input.
        /// </summary>
        private void Ssc4SourceSelectionParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            ConfigureSwitchCountChart();
            UpdateSubTitle();
        }

        private void ConfigureSwitchCountChart()
        {
            // Example: if SSC 2 is active and the title is still the SSC 1 constant, both checks
            // fail, the graph is cleared and rebuilt for SSC 2. If neither SSC is active, the
            // early return is never taken and the SSC 2 branch runs every time.
            bool isCurrentChartFromSsc1 = _sscSwitchCountChart.Title.Equals(Ssc1SwitchCountChartTitle);
            bool isCurrentChartFromSsc2 = _sscSwitchCountChart.Title.Equals(Ssc2SwitchCountChartTitle);
            if ((Ssc1SwitchCountIsActive && isCurrentChartFromSsc1) || (Ssc2SwitchCountIsActive
                                                                        && isCurrentChartFromSsc2))
            {
                return;
            }

            // Clears the graphs first, so the old source's graph does not stay next to the new
            // one.
            _sscSwitchCountChart.ClearGraphs();
            if (Ssc1SwitchCountIsActive)
            {
                // SSC 1 takes precedence when both states report active, and SSC 2 is the fallback
                // when neither does.
                ConfigureSwitchCountChartForSsc1();
            }
            else
            {
                ConfigureSwitchCountChartForSsc2();
            }
        }

        private void ConfigureSwitchCountChartForSsc1()
        {
            _sscSwitchCountChart.Title = Ssc1SwitchCountChartTitle;
            Ssc1SwitchCountParameter parameter = DeviceModel.GetParameter<Ssc1SwitchCountParameter>();
            MeasurementValueSignal signal = DeviceModel.GetSignal<MeasurementValueSignal>();
            // The data source switches its input by the MDC source state: the measurement signal
            // while the state is Measured, and the SSC 1 switch-count parameter for every other
            // assigned state.
            NumericMdcDependentOverTimeDataSource dataSource = new NumericMdcDependentOverTimeDataSource(
                _mdcSourceParameter);
            dataSource.AddMdcDependentDataSourceSignal(
                signal,
                MdcSourceParameter.States.Measured);
            dataSource.AddMdcDependentDataSourceParameter(
                parameter,
                _mdcSourceParameter.GetAssignedStateFlagsExcept(MdcSourceParameter.States.Measured));
            _sscSwitchCountChart.SetGraph(
                "SSC 1",
                dataSource,
                SignalColors.StationaryValueColor);
        }

        private void ConfigureSwitchCountChartForSsc2()
        {
            _sscSwitchCountChart.Title = Ssc2SwitchCountChartTitle;
            Ssc2SwitchCountParameter parameter = DeviceModel.GetParameter<Ssc2SwitchCountParameter>();
            MeasurementValueSignal signal = DeviceModel.GetSignal<MeasurementValueSignal>();
            // Same scheme as for SSC 1, except that the measurement signal is tied to the
            // Ssc2SwitchCounter MDC state, and the SSC 2 switch-count parameter covers all other
            // assigned states.
            NumericMdcDependentOverTimeDataSource dataSource = new(_mdcSourceParameter);
            dataSource.AddMdcDependentDataSourceSignal(signal, MdcSourceParameter.States.Ssc2SwitchCounter);
            dataSource.AddMdcDependentDataSourceParameter(
                parameter,
                _mdcSourceParameter.GetAssignedStateFlagsExcept(MdcSourceParameter.States.Ssc2SwitchCounter));
            _sscSwitchCountChart.SetGraph(
                "SSC 2",
                dataSource,
                SignalColors.StationaryValueColor);
        }

        private void UpdateSubTitle()
        {
            // Any flag that is not a source-selection state, or not one of the two counter states,
            // falls through to the generic "Switch Count" subtitle.
            if (_ssc4SourceSelectionParameter.ActualStateFlag
                is Ssc4SourceSelectionParameter.States ssc4State)
            {
                switch (ssc4State)
                {
                    case Ssc4SourceSelectionParameter.States.Ssc1SwitchCounter:
                        SubTitle = DocTitles.Ssc1Count;
                        return;
                    case Ssc4SourceSelectionParameter.States.Ssc2SwitchCounter:
                        SubTitle = DocTitles.Ssc2Count;
                        return;
                }
            }

            SubTitle = "Switch Count";
        }
    }
}
