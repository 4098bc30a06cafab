/*
 * Builds the quality doc of an OTxxx device: a binary chart of the quality bit state over time and
 * a line chart of the quality value with a threshold slider. When the device has an uncertainty
 * value parameter, the titles say uncertainty and that parameter is used instead.
 * InitializeDeviceDocComponents creates each chart only if the device has its source, then links
 * the two charts' x-axis range and pause state. The graph method dereferences both chart fields
 * with !, so it needs them created first. The slider is added only if the value chart exists.
 * IsMonitoringDoc picks the parent tabbed doc and makes the slider read-only.
 */
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Quality;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Uncertainty;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Quality;
using Ralrarex.Plugins.Sensors.OTxxx.Docs.Monitoring;
using Ralrarex.Plugins.Sensors.OTxxx.Docs.Parametrization;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.OTxxx.Docs.Bases;

public abstract class QualityDocViewModelBase : DeviceDocBaseViewModel<OTxxxDeviceModelBase>, IDependOnItemAndModel
{
    /// <summary>
    /// Kept from construction because the charts are created later, in
    /// InitializeDeviceDocComponents.
    /// </summary>
    readonly IChartAreaFactory _chartAreaFactory;

    /// <summary>
    /// Stays null when the device has no quality bit state signal.
    /// </summary>
    IBinaryLineOverTimeChartAreaViewModel? _qualityBitBinaryChart;
    /// <summary>
    /// Stays null when the device has neither a quality value nor an uncertainty value parameter.
    /// </summary>
    ILineOverTimeChartAreaViewModel? _qualityOverTimeLiveChart;
    
    /// <summary>
    /// When true, the doc attaches to the monitoring tabbed doc and the threshold slider is
    /// read-only; when false, it attaches to the parametrization tabbed doc.
    /// </summary>
    protected bool IsMonitoringDoc;

    protected QualityDocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager)
    {
        _chartAreaFactory = chartAreaFactory;
    }

    public override int SortingIndex => 1;

    /// <summary>
    /// Returns false for an item of the wrong tabbed doc type or a model that is not an
    /// IoLinkSensor. Otherwise it looks up the sensor's device model, renames the doc, and returns
    /// true.
    /// </summary>
    public bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel)
    {
        if (IsMonitoringDoc ? item is not MonitoringTabbedDocViewModel : item is not ParametrizationTabbedDocViewModel)
        {
            return false;
        }
        IoLinkSensor sensor = itemModel as IoLinkSensor;
        if (sensor is null)
        {
            return false;
        }
        var deviceModel = _deviceModelManager.GetDeviceModelFor(sensor);
        // Side effect of the check: DisplayName is overwritten on each successful call, becoming
        // "Uncertainty" if the model has an uncertainty value parameter and "Quality" otherwise.
        DisplayName = deviceModel.HasParameter<IUncertaintyValueLongParameter>() ? "Uncertainty" : "Quality"; 

        return IsMonitoringDoc ? item is MonitoringTabbedDocViewModel : item is ParametrizationTabbedDocViewModel;
    }

    protected override void AddChartSlidersToCharts()
    {
        // The uncertainty bit threshold takes precedence; the quality bit threshold is used only
        // when the concrete uncertainty threshold type is absent.
        ILongParameter clampBitThresholdParameter = DeviceModel.HasParameter<UncertaintyBitThresholdLongParameter>()
            ? DeviceModel.GetParameter<UncertaintyBitThresholdLongParameter>()
            : DeviceModel.GetParameter<QualityBitThresholdLongParameter>();

        // Editable in parametrization docs and read-only in monitoring docs, so the threshold can
        // only be changed from the parametrization side.
        ChartSliderConfig qualitySlider = new ChartSliderConfig
        {
            Orientation = SliderOrientation.Horizontal,
            Title = clampBitThresholdParameter.Title,
            Parameter = clampBitThresholdParameter,
            IsReadOnly = IsMonitoringDoc,
            IsBackgroundLowerFilled = true,
        };

        // The null-conditional skips the slider when the value chart was not created.
        _qualityOverTimeLiveChart?.AddSlider(qualitySlider);
    }

    protected override void AddValueOverTimeGraphsToCharts()
    {
        MeasurementValueSignal distanceSignal = DeviceModel.GetSignal<MeasurementValueSignal>();
        // As with the threshold, the uncertainty value wins over the quality value when both
        // exist.
        ILongParameter qualityParameter = DeviceModel.HasParameter<IUncertaintyValueLongParameter>()
            ? DeviceModel.GetParameter<IUncertaintyValueLongParameter>()
            : DeviceModel.GetParameter<IQualityValueLongParameter>();

        IOverTimeDataSource qualityValueOverTimeDataSource;
        
        // With an MDC source, the data source ties the measurement signal to the FSM mode state
        // and the quality parameter to every other assigned state. Without one, it reads the
        // quality parameter alone.
        if (DeviceModel.HasParameter<MdcSourceParameter>())
        {
            var mdcParameter = DeviceModel.GetParameter<MdcSourceParameter>();
            qualityValueOverTimeDataSource = new NumericMdcDependentOverTimeDataSource(mdcParameter);
            var flags = mdcParameter.GetAssignedStateFlagsExcept(MdcSourceParameter.States.FsmMode);
            ((NumericMdcDependentOverTimeDataSource) qualityValueOverTimeDataSource).AddMdcDependentDataSourceSignal(distanceSignal, MdcSourceParameter.States.FsmMode);
            ((NumericMdcDependentOverTimeDataSource) qualityValueOverTimeDataSource).AddMdcDependentDataSourceParameter(qualityParameter, flags);
        }
        else
        {
            qualityValueOverTimeDataSource = new NumericOverTimeParameterDataSource(qualityParameter);
        }
        
        // These titles switch to uncertainty wording only when the concrete
        // UncertaintyValueLongParameter type is present.
        string qualityValueTitle = "Quality value";
        string qualityBitTitle = "Quality bit";

        if (DeviceModel.HasParameter<UncertaintyValueLongParameter>())
        {
            qualityValueTitle = "Uncertainty value";
            qualityBitTitle = "Uncertainty bit";
        }
        // Requires InitializeDeviceDocComponents to have created the value chart.
        _qualityOverTimeLiveChart!.AddGraph(qualityValueTitle, qualityValueOverTimeDataSource, SignalColors.OverTimeValueColor);

        var qualityBitOverTimeDataSource = new BinaryOverTimeSignalDataSource(DeviceModel.GetSignal<QualityBitStateSignal>());
        // Requires the binary chart to exist, which depends on the device having a quality bit
        // state signal.
        _qualityBitBinaryChart!.SetGraph(qualityBitTitle, qualityBitOverTimeDataSource, SignalColors.AlertColor);
    }

    protected override void InitializeDeviceDocComponents()
    {
        string qualityBitChartTitle = "Quality Bit over Time";
        string qualityValueChartTitle = "Quality Value over Time as Input of Quality Bit";
        // The same uncertainty check as in the graph method, so chart titles and graph titles use
        // the same wording.
        if (DeviceModel.HasParameter<IUncertaintyValueLongParameter>())
        {
            qualityBitChartTitle = "Uncertainty Bit over Time";
            qualityValueChartTitle = "Uncertainty Value over Time as Input of Uncertainty Bit";
        }

        // Each chart is created only when its data source exists on the device, leaving the
        // matching field null otherwise.
        if (DeviceModel.HasSignal<IQualityBitStateSignal>())
        {
            var qualityBitTitle = new ChartTitle(qualityBitChartTitle);
            _qualityBitBinaryChart = AddDeviceDocComponent(_chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(qualityBitTitle, CreateChartSettingSelector(ChartKeys.QualityBit)));
        }
       
        if (DeviceModel.HasParameter<IQualityValueLongParameter>() || DeviceModel.HasParameter<IUncertaintyValueLongParameter>())
        {
            ILongParameter qualityValueParameter = DeviceModel.HasParameter<IUncertaintyValueLongParameter>() ? DeviceModel.GetParameter<IUncertaintyValueLongParameter>() : DeviceModel.GetParameter<IQualityValueLongParameter>();  
            var qualityValueAxis = new ChartAxisConfig(qualityValueParameter);
            var qualityValueTitle = new ChartTitle(qualityValueChartTitle);
            _qualityOverTimeLiveChart = AddDeviceDocComponent(_chartAreaFactory.CreateLineOverTimeChartAreaViewModel(qualityValueTitle, qualityValueAxis, CreateChartSettingSelector(ChartKeys.QualityValue)));
        }
        
        // Keeps x-axis range and pause state in step in both directions, so zooming or pausing one
        // chart does the same to the other.
        ChartUtils.BindFunctionOfTimeControlsReciprocal(_qualityOverTimeLiveChart as IHaveTimeControls, _qualityBitBinaryChart as IHaveTimeControls, TimeControls.XAxisMaxRange | TimeControls.IsPaused);
    }
}
