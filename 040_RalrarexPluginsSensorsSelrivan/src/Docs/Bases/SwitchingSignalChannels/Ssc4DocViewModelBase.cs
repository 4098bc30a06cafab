/*
 * Shows the fourth switching signal channel as two linked over-time charts: a binary chart of the
 * SSC 4 state signal and a bar chart of the SSC 1 or SSC 2 switch counter that the source
 * selection parameter feeds into SSC 4. InitializeDeviceDocComponents fetches that parameter,
 * creates both charts and couples their time controls. It must run before ActivateContent, which
 * uses the parameter and the count chart without a null check. Activation and every change of the
 * source selection rebuild the count chart and the subtitle, and deactivation drops the change
 * handler. Sliders on the count chart show the SSC 4 set points, read-only when IsMonitoringDoc is
 * set.
 */
#region

using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Selrivan.Docs.Monitoring.SubDocs.SwitchingSignalChannels;
using Ralrarex.Plugins.Sensors.Selrivan.Docs.Parametrization.SubDocs.SwitchingSignalChannels;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.ChartArea.Charts.Types.Interfaces;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Configuration;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using Caliburn.Micro;
using BinaryOverTimeSignalDataSource = Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime.BinaryOverTimeSignalDataSource;

#endregion

namespace Ralrarex.Plugins.Sensors.Selrivan.Docs.Bases.SwitchingSignalChannels;

public abstract class Ssc4DocViewModelBase : DeviceDocBaseViewModel<SelrivanDeviceModelBase>, IHaveSubTitle {
    /// <summary>
    /// These titles also act as markers: ConfigureSwitchCountChart compares the chart's current
    /// title with them to tell which counter the chart already plots.
    /// </summary>
    private const string Ssc1SwitchCountChartTitle = "SSC 1 Switch Counter over Time as Input of SSC 4";
    private const string Ssc2SwitchCountChartTitle = "SSC 2 Switch Counter over Time as Input of SSC 4";

    private readonly IChartAreaFactory _chartAreaFactory;

    private IBinaryLineOverTimeChartAreaViewModel _ssc4BinaryChart;
    private ISsc4SourceSelectionParameter _ssc4SourceSelectionParameter;

    private IBarOverTimeChartAreaViewModel _sscSwitchCountChart;
    /// <summary>
    /// Hides the inherited member of the same name, so every read in this class uses this field; it
    /// picks the associated tabbed document and makes the sliders read-only.
    /// </summary>
    protected new bool IsMonitoringDoc;

    /// <summary>
    /// Placeholder until UpdateSubTitle sets the value on activation.
    /// </summary>
    private string _subTitle = DocTitles.Ssc1Count;

    protected Ssc4DocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) :
        base(deviceModelManager) {
        _chartAreaFactory = chartAreaFactory;
        DisplayName = DocTitles.Ssc4;
    }

    /// <summary>
    /// Both properties look the parameter up on the device model at each read instead of using the
    /// cached field.
    /// </summary>
    private bool Ssc1IsActive => DeviceModel.GetParameter<Ssc4SourceSelectionParameter>().IsSsc1SwitchCounterActive();
    private bool Ssc2IsActive => DeviceModel.GetParameter<Ssc4SourceSelectionParameter>().IsSsc2SwitchCounterActive();

    public string SubTitle {
        get => _subTitle;
        protected set => Set(ref _subTitle, value);
    }

    public override int SortingIndex => 3;

    public override bool IsAssociatedWithItem(IAssociableItem item) {
        return IsMonitoringDoc ? item is SscsMonitoringTabbedDocViewModel : item is SscsParametrizationTabbedDocViewModel;
    }

    /// <summary>
    /// Removing the handler before adding it keeps exactly one subscription when the document is
    /// activated several times.
    /// </summary>
    protected override void ActivateContent() {
        ConfigureSwitchCountChart();
        UpdateSubTitle();
        _ssc4SourceSelectionParameter.ValueChanged -= Ssc4SourceSelectionParameter_ValueChanged;
        _ssc4SourceSelectionParameter.ValueChanged += Ssc4SourceSelectionParameter_ValueChanged;
        base.ActivateContent();
    }

    protected override void DeactivateContent() {
        base.DeactivateContent();
        // The guard lets deactivation run even when InitializeDeviceDocComponents never set the
        // field.
        if (_ssc4SourceSelectionParameter != null) {
            _ssc4SourceSelectionParameter.ValueChanged -= Ssc4SourceSelectionParameter_ValueChanged;
        }
    }

    protected override void InitializeDeviceDocComponents() {
        _ssc4SourceSelectionParameter = DeviceModel.GetParameter<ISsc4SourceSelectionParameter>();

        InitializeSsc4BinaryChart();
        InitializeSwitchCountChart();

        // Couples all time controls of the two charts in both directions, so both charts must
        // already exist at this point.
        _sscSwitchCountChart.BindFunctionOfTimeControlsReciprocal(
            _ssc4BinaryChart, TimeControls.All);
    }

    protected override void AddValueOverTimeGraphsToCharts() {
        BinaryOverTimeSignalDataSource ssc4BinaryDataSource = new(
            DeviceModel.GetSignal<Ssc4StateSignal>());
        _ssc4BinaryChart.SetGraph("SSC 4", ssc4BinaryDataSource, SignalColors.AlertColor);
        // A no-op when the count chart already shows the active counter, because
        // ConfigureSwitchCountChart returns early on a matching title.
        ConfigureSwitchCountChart();
    }

    protected override void AddChartSlidersToCharts() {
        // Set point 1 is shared: it drives the upper range slider and the single slider, and the
        // switch mode decides which one is visible.
        Ssc4SetPoint2Parameter ssc4SetPoint2Parameter = DeviceModel.GetParameter<Ssc4SetPoint2Parameter>();
        Ssc4SetPoint1Parameter ssc4SetPoint1Parameter = DeviceModel.GetParameter<Ssc4SetPoint1Parameter>();
        // Window mode shows the two-slider range and single-point mode shows the single slider;
        // other modes match neither condition.
        StateVisibilityCondition visibilityCondition4Bands = new(
            DeviceModel.GetParameter<Ssc4SwitchModeParameter>(), Ssc4SwitchModeParameter.States.WindowIo);
        StateVisibilityCondition visibilityCondition4Point = new(
            DeviceModel.GetParameter<Ssc4SwitchModeParameter>(), Ssc4SwitchModeParameter.States.SinglePoint);
        ChartRangeSliderConfig ssc4RangeSlider = new() {
            Orientation = SliderOrientation.Horizontal,
            TitleLowerSlider = "Switch point 2",
            TitleUpperSlider = "Switch point 1",
            ParameterLowerSlider = ssc4SetPoint2Parameter,
            ParameterUpperSlider = ssc4SetPoint1Parameter,
            VisibilityCondition = visibilityCondition4Bands,
            IsLimitationByOtherSliderEnabled = false,
            IsReadOnly = IsMonitoringDoc
        };
        ChartSliderConfig ssc4Slider = new() {
            Orientation = SliderOrientation.Horizontal,
            Title = "Switch point",
            Parameter = ssc4SetPoint1Parameter,
            VisibilityCondition = visibilityCondition4Point,
            IsReadOnly = IsMonitoringDoc
        };
        IChartSlider ssc4ChartSlider = _sscSwitchCountChart.AddSlider(ssc4Slider);
        IChartRangeSlider ssc4ChartRangeSlider = _sscSwitchCountChart.AddRangeSlider(ssc4RangeSlider);

        Ssc4PolarityParameter polarityParameter = DeviceModel.GetParameter<Ssc4PolarityParameter>();
        // The two bindings pass the polarity states in opposite order, one for the range slider's
        // inner and outer bands and one for the single slider's lower and upper bands.
        ssc4ChartRangeSlider.BindInnerOuterBandVisibilityToParameter(
            polarityParameter, PolarityParameterBase.States.OutsideWindow,
            PolarityParameterBase.States.InsideWindow);
        ssc4ChartSlider.BindLowerUpperBandVisibilityToParameter(
            polarityParameter, PolarityParameterBase.States.InsideWindow,
            PolarityParameterBase.States.OutsideWindow);
    }

    private void InitializeSsc4BinaryChart() {
        ChartTitle ssc14BinaryChartTitle = new("SSC 4 State over Time");
        _ssc4BinaryChart = AddDeviceDocComponent(
            _chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(
                ssc14BinaryChartTitle, CreateChartSettingSelector(ChartKeys.Ssc4Binary)));
    }

    private void InitializeSwitchCountChart() {
        // The empty title matches neither title constant, so the first ConfigureSwitchCountChart
        // call always builds the graph and sets the real title.
        ChartTitle ssc4SwitchCountChartTitle = new(string.Empty);
        // The settings key is fixed here from the state at initialization: the SSC 1 key when SSC
        // 1 is active, otherwise the SSC 2 key, even when neither counter is selected.
        IChartSettingSelector ssc12SwitchCountSelector =
            CreateChartSettingSelector(Ssc1IsActive ? ChartKeys.Ssc1SwitchCount : ChartKeys.Ssc2SwitchCount);
        _sscSwitchCountChart = AddDeviceDocComponent(
            _chartAreaFactory.CreateBarOverTimeChartAreaViewModel(ssc4SwitchCountChartTitle, 1, 2.147483e+06,
                ssc12SwitchCountSelector));
    }

    private void Ssc4SourceSelectionParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e) {
        ConfigureSwitchCountChart();
        UpdateSubTitle();
    }

    private void UpdateSubTitle() {
        // A flag that is not a States value, or a state other than the two counters, falls through
        // to the generic "Switch Count" subtitle.
        if (_ssc4SourceSelectionParameter.ActualStateFlag is Ssc4SourceSelectionParameter.States sscState) {
            switch (sscState) {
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

    private void ConfigureSwitchCountChart() {
        // Example: with SSC 1 active and the title already equal to the SSC 1 constant, the method
        // returns and keeps the existing graph. When neither counter is active, both tests fail
        // and the graph is rebuilt on every call.
        bool isSsc1ChartTitle = _sscSwitchCountChart.Title.Equals(Ssc1SwitchCountChartTitle);
        bool isSsc2ChartTitle = _sscSwitchCountChart.Title.Equals(Ssc2SwitchCountChartTitle);
        if ((Ssc1IsActive && isSsc1ChartTitle) || (Ssc2IsActive && isSsc2ChartTitle)) {
            return;
        }

        _sscSwitchCountChart.ClearGraphs();
        // The else branch covers both an active SSC 2 and the case where neither counter is
        // selected.
        if (Ssc1IsActive) {
            ConfigureSscSwitchCountChartForSscX(
                Ssc1SwitchCountChartTitle, "SSC 1", DeviceModel.GetParameter<Ssc1SwitchCountParameter>(),
                MdcSourceParameter.States.Ssc1SwitchCounter);
        } else {
            ConfigureSscSwitchCountChartForSscX(
                Ssc2SwitchCountChartTitle, "SSC 2", DeviceModel.GetParameter<Ssc2SwitchCountParameter>(),
                MdcSourceParameter.States.Ssc2SwitchCounter);
        }
    }

    private void ConfigureSscSwitchCountChartForSscX(string chartTitle, string graphTitle,
        ILongParameter sscCountParameter, MdcSourceParameter.States stateForSignal) {
        // Setting the title here is what lets the early return in ConfigureSwitchCountChart
        // recognise the configuration on the next call.
        _sscSwitchCountChart.Title = chartTitle;

        MdcSourceParameter mdcSourceParameter = DeviceModel.GetParameter<MdcSourceParameter>();
        NumericMdcDependentOverTimeDataSource measurementDataSource = new(mdcSourceParameter);
        MeasurementValueSignal measurementValueSignal = DeviceModel.GetSignal<MeasurementValueSignal>();
        // Every assigned MDC source state except this counter's own state.
        var otherStateFlags =
            mdcSourceParameter.GetAssignedStateFlagsExcept(stateForSignal);
        // The measurement value signal is registered for the counter's own MDC source state and
        // the count parameter for each other assigned state, so the plotted value depends on the
        // current MDC source setting.
        measurementDataSource.AddMdcDependentDataSourceSignal(measurementValueSignal, stateForSignal);
        measurementDataSource.AddMdcDependentDataSourceParameter(sscCountParameter,
            otherStateFlags);
        _sscSwitchCountChart.SetGraph(
            graphTitle, measurementDataSource, SignalColors.StationaryValueColor);
    }
}
