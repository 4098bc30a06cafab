/*
 * Base view model for an OTxxx device's SSC 1 doc, showing a binary chart of the SSC 1 state and a
 * distance line chart with set-point sliders. InitializeDeviceDocComponents always creates both
 * charts and links their x-axis range and pause state. AddValueOverTimeGraphsToCharts then
 * attaches the data sources, and AddChartSlidersToCharts passes switch mode, polarity and set
 * points to the inherited AddChartSlidersToChart helper. The inherited IsMonitoringDoc flag
 * chooses between the SSC monitoring and the SSC parametrization tabbed docs.
 */
using Ralrarex.Visuals.ChartArea.Types.Interfaces;

namespace Ralrarex.Plugins.Sensors.OTxxx.Docs.Bases.SwitchingSignalChannels;

using Visuals.ChartArea;
using Visuals.ChartArea.Charts.Axes;
using Visuals.ChartArea.Charts.DataSources.OverTime;
using Visuals.ChartArea.Components;
using Common.Devices.IoLink;
using Common.PluginInterfaces;
using Common.SensorPlugin.DeviceLayer.DeviceModel;
using Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Common.Utils;
using Monitoring.SubDocs.SwitchingSignalChannels;
using Parametrization.SubDocs.SwitchingSignalChannels;
using Visuals.ChartArea.Charts.Types.Interfaces;
using Visuals.SensorPlugin;
using Visuals.SensorPlugin.Docs;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;

public abstract class Ssc1DocViewModelBase : SscDocViewModelBase
{
    IBinaryLineOverTimeChartAreaViewModel? _ssc1BinaryChart;
    ILineOverTimeChartAreaViewModel? _distanceValueChart;

    protected Ssc1DocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) :
        base(deviceModelManager, chartAreaFactory)
    {
        // The subtitle names the quantity compared against the SSC 1 set points.
        SubTitle = "Distance";
    }

    public override int SortingIndex => 0;

    public override string DisplayName => DocTitles.Ssc1;

    public override bool IsAssociatedWithItem(IAssociableItem item)
    {
        // Attaches to the SSC-specific tabbed docs rather than the general monitoring or
        // parametrization ones.
        return IsMonitoringDoc ? item is SscsMonitoringTabbedDocViewModel : item is SscsParametrizationTabbedDocViewModel;
    }

    protected override void InitializeDeviceDocComponents()
    {
        InitializeSsc1BinaryChart();
        InitializeMeasurementValueChart();
        // Runs after both charts exist, so both fields are set when passed here.
        ChartUtils.BindFunctionOfTimeControlsReciprocal(_distanceValueChart as IHaveTimeControls, _ssc1BinaryChart as IHaveTimeControls, TimeControls.XAxisMaxRange | TimeControls.IsPaused);
    }

    protected override void AddValueOverTimeGraphsToCharts()
    {
        // The plain signal source is the default; it is replaced when the device has an MDC source
        // parameter.
        IOverTimeDataSource distanceValueOverTimeDataSource = new NumericSignalOverTimeDataSource(DeviceModel.GetSignal<IMeasurementValueSignal>());
        if (DeviceModel.HasParameter<IMdcSourceParameter>())
        {
            var mdcParameter = DeviceModel.GetParameter<IMdcSourceParameter>();
            distanceValueOverTimeDataSource = new NumericMdcDependentOverTimeDataSource(mdcParameter);
            // Flags are every assigned MDC state except point and FSM mode. In those two modes the
            // graph reads the measurement signal; in every other flagged state it reads the
            // distance parameter.
            var flags = mdcParameter.GetAssignedStateFlagsExcept(MdcSourceParameter.States.PointMode | MdcSourceParameter.States.FsmMode);
            ((NumericMdcDependentOverTimeDataSource)distanceValueOverTimeDataSource).AddMdcDependentDataSourceSignal(DeviceModel.GetSignal<IMeasurementValueSignal>(), MdcSourceParameter.States.PointMode | MdcSourceParameter.States.FsmMode);
            ((NumericMdcDependentOverTimeDataSource)distanceValueOverTimeDataSource).AddMdcDependentDataSourceParameter(DeviceModel.GetParameter<IDistanceParameter>(), flags);
        }

        // The ! operators rely on InitializeDeviceDocComponents having created both charts.
        _distanceValueChart!.AddGraph("Distance", distanceValueOverTimeDataSource, SignalColors.OverTimeValueColor);
        var ssc1OverTimeDataSource = new BinaryOverTimeSignalDataSource(DeviceModel.GetSignal<ISsc1StateSignal>());
        _ssc1BinaryChart!.SetGraph("SSC 1", ssc1OverTimeDataSource, SignalColors.AlertColor);
    }

    protected override void AddChartSlidersToCharts()
    {
        var distanceChartSwitchMode = DeviceModel.GetParameter<ISsc1SwitchModeParameter>();
        var distanceChartPolarity = DeviceModel.GetParameter<ISsc1PolarityParameter>();

        var distanceSp1Parameter = DeviceModel.GetParameter<ISsc1SetPoint1Parameter>();
        // Set point 2 is optional and is passed as null when the device does not have it.
        var distanceSp2Parameter = DeviceModel.HasParameter<ISsc1SetPoint2Parameter>() ? DeviceModel.GetParameter<ISsc1SetPoint2Parameter>() : null;

        AddChartSlidersToChart(
            _distanceValueChart,
            distanceChartPolarity,
            distanceChartSwitchMode,
            distanceSp1Parameter,
            distanceSp2Parameter);
    }
    
    void InitializeSsc1BinaryChart()
    {
        // The binary chart shows the SSC 1 switching state, whose graph is set later from the SSC
        // 1 state signal.
        _ssc1BinaryChart = AddDeviceDocComponent(ChartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(new ChartTitle("SSC 1 State over Time"),
            CreateChartSettingSelector(ChartKeys.Ssc1Binary)));
    }

    void InitializeMeasurementValueChart()
    {
        // The axis spans the device's own distance range in millimetres, so its limits differ from
        // one device model to another.
        var (distanceStart, distanceEnd) = DeviceModel.GetDistanceRange();
        var distanceValueAxis = new ChartAxisConfig("Distance", Unit.Millimeter, distanceStart, distanceEnd);
        var distanceValueTitle = new ChartTitle("Distance over Time as Input of SSC 1");
        _distanceValueChart = AddDeviceDocComponent(ChartAreaFactory.CreateLineOverTimeChartAreaViewModel(distanceValueTitle, distanceValueAxis, CreateChartSettingSelector(ChartKeys.Distance)));
    }
}
