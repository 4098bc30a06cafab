/*
 * Builds the distance-over-time chart that OM60 chart documents share, in two steps. A subclass
 * calls InitializeMeasurementValueChart with its chart key. That sizes the Y axis from the range
 * limits, registers the chart and stores it in _measurementValueChart.
 * AddValueOverTimeGraphsToCharts then feeds the distance signal into the stored chart, or does
 * nothing if the first step never ran.
 */
using Ralrarex.Common.Logging;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Range;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Distance;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.Types.Interfaces;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;
using System;

namespace Ralrarex.Plugins.Sensors.OM60.Docs.Bases;

public abstract class ChartDocViewModelBase : ChartDocBaseViewModel<OM60DeviceModelBase>
{
    /// <summary>
    /// Plain flag with no change notification; it is false until something sets it.
    /// </summary>
    protected bool _isMonitoringDoc;
    protected ILineOverTimeChartAreaViewModel _measurementValueChart;
    /// <summary>
    /// Typed with this base class rather than the derived type.
    /// </summary>
    protected ILogger _logger = Logger<ChartDocViewModelBase>.Create();

    protected ChartDocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory, IHelpTipServiceAllocator helpTipServiceAllocator)
        : base(deviceModelManager, chartAreaFactory, helpTipServiceAllocator)
    {
    }

    public bool IsMonitoringDoc 
    { 
        get => _isMonitoringDoc; 
        set => _isMonitoringDoc = value; 
    }

    /// <summary>
    /// Calling it again overwrites the stored reference, so later graphs go to the newest chart.
    /// </summary>
    protected void InitializeMeasurementValueChart(Enum chartKey)
    {
        var nearRange = DeviceModel.GetParameter<NearRangeParameter>();
        var farRange = DeviceModel.GetParameter<FarRangeParameter>();
        var zeroPositionParameter = DeviceModel.GetParameter<ZeroPositionFloatParameter>();

        // Pads the axis 10% past the limiter bounds: a far maximum of 100 gives 110 and a near
        // minimum of 20 gives 18.
        var maxYRange = farRange.Limiter.Max * 1.1f;
        var minYRange = nearRange.Limiter.Min * 0.9f;

        var distanceChartDef = new ChartDefinition
        {
                ChartTitle = Docs.ChartTitles.MeasurementChartTitle,
                ChartYAxisTitle = Docs.ChartTitles.MeasurementChartShortTitle,
                ChartIdentifier = chartKey,
                Unit = Common.Utils.Unit.Micrometer,
                YMinRange = (float)minYRange,
                YMaxRange = (float)maxYRange,
        };

        // The returned chart is kept so that the offset binding below and the later graph step
        // both use this same chart.
        _measurementValueChart = AddDeviceDocComponent(CreateLineOverTimeChartAreaViewModel(distanceChartDef));

        _measurementValueChart.BindAxisYOffsetToParameter(zeroPositionParameter, 1000f);
    }
        
    protected override void AddValueOverTimeGraphsToCharts()
    {
        // The field is null when InitializeMeasurementValueChart was never called, so no graph is
        // added.
        if (_measurementValueChart is not null)
        {
            var distValueDataSource = new NumericSignalOverTimeDataSource(DeviceModel.GetSignal<DistanceValueSignal>(), 1d);
            _measurementValueChart.AddGraph(Docs.ChartTitles.MeasurementChartTitle, distValueDataSource, SignalColors.OverTimeValueColor);
        }
    }
}
