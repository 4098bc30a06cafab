/*
 * Builds the signal quality document's charts from what the device model offers, then feeds them
 * data. InitializeDeviceDocComponents chooses the quality value parameter, preferring long over
 * float. It creates a line chart only when such a parameter exists, and a binary chart only when
 * the quality bit signal exists. AddValueOverTimeGraphsToCharts then attaches data sources to
 * whichever charts were created. It reads the fields that initialization sets, so it has to run
 * after initialization.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Quality;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Quality;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.EBxxx.Docs.Bases;

/// <summary>
/// Signal quality document: the quality value over time (a long or, on 40010, a float) and the
/// quality bit, each where the model has it; the quality group stands beside it.
/// </summary>
public abstract class QualityDocViewModelBase : DeviceDocBaseViewModel<EBxxxDeviceModelBase>
{
    private readonly IChartAreaFactory _chartAreaFactory;
    /// <summary>
    /// Null when the model has no quality value parameter, and the later null-conditional call then
    /// skips the graph.
    /// </summary>
    private ILineOverTimeChartAreaViewModel _qualityOverTimeChart;
    /// <summary>
    /// Null when the model has no quality bit signal.
    /// </summary>
    private IBinaryLineOverTimeChartAreaViewModel _qualityBitChart;
    /// <summary>
    /// Typed as INumericParameter so the long and float variants share one path; the same instance
    /// later feeds the line graph.
    /// </summary>
    private INumericParameter _qualityParameter;

    protected QualityDocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
        : base(deviceModelManager) =>
        _chartAreaFactory = chartAreaFactory;

    public override string DisplayName => DocTitles.SignalQuality;

    protected override void InitializeDeviceDocComponents()
    {
        // The long variant is checked first, so a model with both gets the long one; the result is
        // null when neither exists.
        _qualityParameter = DeviceModel.HasParameter<IQualityValueLongParameter>()
            ? DeviceModel.GetParameter<IQualityValueLongParameter>()
            : DeviceModel.HasParameter<IQualityValueFloatParameter>() ? DeviceModel.GetParameter<IQualityValueFloatParameter>() : null;

        if (_qualityParameter != null)
        {
            // The axis spans the limiter's min to max, so the chart range follows the parameter's
            // allowed range.
            var axisConfig = new ChartAxisConfig(_qualityParameter.Title, _qualityParameter.Unit,
                _qualityParameter.Limiter.Min, _qualityParameter.Limiter.Max);
            _qualityOverTimeChart = AddDeviceDocComponent(_chartAreaFactory.CreateLineOverTimeChartAreaViewModel(
                new ChartTitle("Quality Value over Time"), axisConfig, CreateChartSettingSelector(ChartKeys.QualityValue)));
        }

        if (DeviceModel.HasSignal<IQualityBitStateSignal>())
            _qualityBitChart = AddDeviceDocComponent(_chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(
                new ChartTitle("Quality Bit over Time"), CreateChartSettingSelector(ChartKeys.QualityBit)));
    }

    protected override void AddValueOverTimeGraphsToCharts()
    {
        _qualityOverTimeChart?.AddGraph("Quality value", new NumericOverTimeParameterDataSource(_qualityParameter), SignalColors.OkColor);
        // GetSignal is reached only when the chart exists, which happened only after HasSignal
        // returned true.
        _qualityBitChart?.SetGraph("Quality bit",
            new BinaryOverTimeSignalDataSource(DeviceModel.GetSignal<IQualityBitStateSignal>()), SignalColors.AlertColor);
    }
}
