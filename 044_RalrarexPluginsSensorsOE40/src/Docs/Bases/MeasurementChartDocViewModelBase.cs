/*
 * Builds the shared measurement chart for OE40 device documents: one line-over-time chart area
 * whose title, Y label and Y range come from the detection mode parameter on the device model.
 * InitializeMeasurementValueChart creates the chart and stores it in _measurementValueChart. The
 * two graph overrides and UpdateChartTitle all dereference that field, so initialization has to
 * run before them. The quality signal and both SSC state signals become state graphs on that
 * chart, and the distance signal becomes its value graph. Subclasses add their own sliders to the
 * same chart and read IsMonitoringDoc to tell monitoring use from parametrization use.
 */
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mode;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Range;

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Distance;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Quality;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.Graphs.OverTime.State;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.OE40.Docs.Bases;

public abstract class MeasurementChartDocViewModelBase : DeviceDocBaseViewModel<OE40DeviceModelBase>, IHaveMonitoringOrParametrizationDocFlag
{
    protected readonly IChartAreaFactory _chartAreaFactory;
    protected readonly IHelpTipServiceAllocator _helpTipServiceAllocator;

    /// <summary>
    /// Kept after initialization so UpdateChartTitle can rebuild the title and Y label from
    /// whatever detection mode is current.
    /// </summary>
    protected DetectionModeParameter _detectionModeParameter;

    protected bool _isMonitoringDoc;
    protected ILineOverTimeChartAreaViewModel _measurementValueChart;

    protected MeasurementChartDocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory, IHelpTipServiceAllocator helpTipServiceAllocator) : base(deviceModelManager)
    {
        _chartAreaFactory = chartAreaFactory;
        _helpTipServiceAllocator = helpTipServiceAllocator;
    }

    /// <summary>
    /// Plain field-backed flag with no change notification. Subclasses read it when they resolve
    /// association and build slider configs, so it has to be set before those run.
    /// </summary>
    public bool IsMonitoringDoc
    {
        get => _isMonitoringDoc;
        set => _isMonitoringDoc = value;
    }

    protected void InitializeMeasurementValueChart()
    {
        // The zero position parameter is fetched in every mode, but it is used only when the chart
        // does not show a distance range.
        var zeroPositionFloatParameter = DeviceModel.GetParameter<ZeroPositionFloatParameter>();
        var nearRangeParameter = DeviceModel.GetParameter<INearRangeParameter>();
        _detectionModeParameter = DeviceModel.GetParameter<DetectionModeParameter>();

        // The title is the current detection mode's title followed by " over Time". For example,
        // if GetTitle returns "Distance", the title is "Distance over Time".
        var title = new ChartTitle($"{_detectionModeParameter.ActualStateFlag.GetTitle()} over Time");
        _helpTipServiceAllocator.Assign(title, "OE40.OverTime");
        // The Y range defaults to the near range limiter bounds. In Distance or Distance100 mode
        // it is instead fixed to 0..24 mm, so in those modes the limiter values are ignored.
        var max = nearRangeParameter.Limiter.Max;
        var min = nearRangeParameter.Limiter.Min;
        var isDistanceRange = _detectionModeParameter.IsStateActive(DetectionModeParameter.States.Distance) || _detectionModeParameter.IsStateActive(DetectionModeParameter.States.Distance100);
        if (isDistanceRange)
        {
            max = 24d;
            min = 0d;
        }


        var axisConfigY = new ChartAxisConfig(_detectionModeParameter.ActualStateTitle, unit: Unit.Millimeter, min: min, max: max);

        // The chart is registered as a document component and kept in _measurementValueChart. The
        // graph overrides, UpdateChartTitle and the SSC subclasses' slider code all work on this
        // one instance.
        _measurementValueChart = AddDeviceDocComponent(_chartAreaFactory.CreateLineOverTimeChartAreaViewModel(title, axisConfigY, CreateChartSettingSelector(ChartKeys.MeasurementValue)));
        // The Y offset follows the zero position parameter only outside distance modes, so the
        // fixed 0..24 axis is never shifted.
        if (!isDistanceRange)
        {
            _measurementValueChart.BindAxisYOffsetToParameter(zeroPositionFloatParameter, 1000);
        }
        // Six equidistant Y ticks are set in every mode, after the range is chosen.
        _measurementValueChart.ManualAxisTickConfigAxisY = new EquidistantAxisTickConfig(6);
    }

    protected override void AddStateOverTimeGraphsToCharts()
    {
        // Each state list maps the 0 and 1 values of a binary signal to a label and color. For
        // quality, 0 shows as Ok and 1 as Critical signal.
        var qualityGraphStateConfig = new List<StateOverTimeGraphState>
        {
            new("Ok", SignalColors.OkColor, 0),
            new("Critical signal", SignalColors.AlertColor, 1)
        };

        var qualityDataSource = new BinaryOverTimeSignalDataSource(DeviceModel.GetSignal<QualityBitStateSignal>(), false);

        _measurementValueChart.AddStateGraph("Quality", qualityDataSource, qualityGraphStateConfig);

        var ssc1GraphStateConfig = new List<StateOverTimeGraphState>
        {
            new("Off", SignalColors.InActiveColor, 0),
            new("On", SignalColors.ActiveColor, 1)
        };

        var ssc1DataSource = new BinaryOverTimeSignalDataSource(DeviceModel.GetSignal<Ssc1StateSignal>(), false);

        // SSC 1 and SSC 2 use the same Off/On mapping, built as separate lists. Unlike Quality,
        // both are added with an extra false argument.
        _measurementValueChart.AddStateGraph("SSC 1", ssc1DataSource, ssc1GraphStateConfig, false);

        var ssc2GraphStateConfig2 = new List<StateOverTimeGraphState>
        {
            new("Off", SignalColors.InActiveColor, 0),
            new("On", SignalColors.ActiveColor, 1)
        };

        var ssc2DataSource = new BinaryOverTimeSignalDataSource(DeviceModel.GetSignal<Ssc2StateSignal>(), false);

        _measurementValueChart.AddStateGraph("SSC 2", ssc2DataSource, ssc2GraphStateConfig2, false);
    }

    protected override void AddValueOverTimeGraphsToCharts()
    {
        var distanceDataSource = new NumericSignalOverTimeDataSource(DeviceModel.GetSignal<DistanceValueSignal>());
        _measurementValueChart.AddGraph("Distance", distanceDataSource, SignalColors.OverTimeValueColor);
    }

    /// <summary>
    /// Only the title and Y label are refreshed. The axis range and the offset binding chosen in
    /// InitializeMeasurementValueChart stay as they were, even if the detection mode has changed.
    /// </summary>
    protected void UpdateChartTitle()
    {
        _measurementValueChart.Title = $"{_detectionModeParameter.ActualStateFlag.GetTitle()} over Time";
        _measurementValueChart.AxisYLabel = _detectionModeParameter.ActualStateTitle;
    }
}
