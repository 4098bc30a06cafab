/*
 * Builds the quality document for O200 devices: up to three over-time charts for SSC1 state,
 * quality value and quality bit, each created only when the device model exposes the matching
 * signal or parameter. InitializeDeviceDocComponents creates and registers the charts and links
 * their time controls. AddValueOverTimeGraphsToCharts then feeds signal and parameter data sources
 * into them, and AddChartSlidersToCharts puts a threshold slider on the quality-value chart. The
 * chart fields are the state these steps share, so graphs and sliders can only land on charts that
 * initialization has already stored.
 */
using Ralrarex.Common.HelpTip;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Quality;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Quality;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Plugins.Sensors.O200.Docs.Monitoring;
using Ralrarex.Plugins.Sensors.O200.Docs.Parametrization;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.O200.Docs.Bases;

public abstract class QualityDocViewModelBase : DeviceDocBaseViewModel<O200DeviceModelBase>
{
    private readonly IChartAreaFactory _chartAreaFactory;
    private readonly IHelpTipService _helpTipService;
    private IBinaryLineOverTimeChartAreaViewModel _qualityBitBinaryChart;
    private ILineOverTimeChartAreaViewModel _qualityOverTimeLiveChart;
    private IBinaryLineOverTimeChartAreaViewModel _ssc1StateBinaryChart;
    /// <summary>
    /// Controls two things: which tabbed container the document belongs to, and whether the
    /// threshold slider is read-only. It is false by default.
    /// </summary>
    protected bool IsMonitoringDoc;

    protected QualityDocViewModelBase(
        IDeviceModelManager deviceModelManager,
        IChartAreaFactory chartAreaFactory,
        IHelpTipService helpTipService)
        : base(deviceModelManager)
    {
        _chartAreaFactory = chartAreaFactory;
        _helpTipService = helpTipService;
    }

    public override string DisplayName => DocTitles.Quality;

    public override int SortingIndex => 1;

    public override bool IsAssociatedWithItem(IAssociableItem item) => IsMonitoringDoc
        ? item is MonitoringTabbedDocViewModel
        : item is ParametrizationTabbedDocViewModel;

    protected override void AddChartSlidersToCharts()
    {
        // The slider shows the quality bit threshold parameter on the quality-value chart. It is
        // read-only in the monitoring document and editable in the parametrization document.
        var qualityBitParameter = DeviceModel.GetParameter<QualityBitThresholdLongParameter>();

        var chartSlider = new ChartSliderConfig
        {
            Orientation = SliderOrientation.Vertical,
            Title = qualityBitParameter.Title,
            Parameter = qualityBitParameter,
            IsReadOnly = IsMonitoringDoc,
            IsBackgroundLowerFilled = true,
        };

        // This field is null when the device has no quality value parameter, and then no slider is
        // added.
        _qualityOverTimeLiveChart?.AddSlider(chartSlider);
    }

    protected override void AddValueOverTimeGraphsToCharts()
    {
        var ssc1StateOverTimeSignalDataSource = new BinaryOverTimeSignalDataSource(DeviceModel.GetSignal<Ssc1StateSignal>());
        _ssc1StateBinaryChart.SetGraph("SSC1 state", ssc1StateOverTimeSignalDataSource, SignalColors.AlertColor);

        var qualityValueOverTimeSignalDataSource = new NumericOverTimeParameterDataSource(DeviceModel.GetParameter<IQualityValueLongParameter>());
        _qualityOverTimeLiveChart.AddGraph("Quality value", qualityValueOverTimeSignalDataSource, SignalColors.OkColor);

        var qualityBitStateOverTimeSignalDataSource = new BinaryOverTimeSignalDataSource(DeviceModel.GetSignal<QualityBitStateSignal>());
        _qualityBitBinaryChart.SetGraph("Quality bit", qualityBitStateOverTimeSignalDataSource, SignalColors.AlertColor);
    }

    protected override void InitializeDeviceDocComponents()
    {
        if (DeviceModel.HasSignal<ISsc1StateSignal>())
        {
            var title = new ChartTitle("SSC1 State over Time");
            _ssc1StateBinaryChart = AddDeviceDocComponent(_chartAreaFactory
                .CreateBinaryLineOverTimeChartAreaViewModel(title, CreateChartSettingSelector(ChartKeys.Ssc1Binary)));
        }

        if (DeviceModel.HasSignal<IQualityBitStateSignal>())
        {
            var title = new ChartTitle("Quality Bit over Time");
            _qualityBitBinaryChart = AddDeviceDocComponent(_chartAreaFactory
                .CreateBinaryLineOverTimeChartAreaViewModel(title, CreateChartSettingSelector(ChartKeys.QualityBit)));
        }

        // Unlike the two binary charts, this chart is gated by a null check on the fetched
        // parameter. Its value axis spans the parameter's limiter minimum to maximum, so the axis
        // covers exactly the range the parameter allows.
        var qualityParameter = DeviceModel.GetParameter<IQualityValueLongParameter>();

        if (qualityParameter != null)
        {
            var qualityAxisConfig = new ChartAxisConfig(
                qualityParameter.Title,
                qualityParameter.Unit,
                qualityParameter.Limiter.Min,
                qualityParameter.Limiter.Max);

            // This is the only chart title here that carries a help id and the help tip service.
            var title = new ChartTitle("Quality Value over Time as Input of Quality Bit")
            {
                HelpId = "O200.QualityValue",
                HelpTipService = _helpTipService
            };

            _qualityOverTimeLiveChart = AddDeviceDocComponent(_chartAreaFactory
                .CreateLineOverTimeChartAreaViewModel(title, qualityAxisConfig, CreateChartSettingSelector(ChartKeys.QualityValue)));
        }

        // The quality-value chart takes part in both bindings, so it joins the SSC1 and
        // quality-bit charts into one chain of time controls. A chart that was not created is
        // passed here as null.
        ChartUtils.BindFunctionOfTimeControlsReciprocal(
            _ssc1StateBinaryChart as IHaveTimeControls,
            _qualityOverTimeLiveChart as IHaveTimeControls,
            TimeControls.XAxisMaxRange);

        ChartUtils.BindFunctionOfTimeControlsReciprocal(
            _qualityOverTimeLiveChart as IHaveTimeControls,
            _qualityBitBinaryChart as IHaveTimeControls,
            TimeControls.XAxisMaxRange);
    }
}
