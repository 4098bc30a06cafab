/*
 * Shared base for GCAxx documents on device pages that show position. It builds a linear-encoder
 * gauge, a position-over-time line chart and, only for devices with a longitudinal but no lateral
 * slope, a one-dimensional inclinometer gauge. InitializeDeviceDocComponents creates the chart and
 * keeps it in _measurementValueChart. AddValueOverTimeGraphsToCharts later plots the device's
 * position signal on that chart, so the chart must exist before graphs are added.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Encoder;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.GCAxx.Pages;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Configuration;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.GCAxx.Docs
{
  public abstract class DocViewModelBase : DeviceDocBaseViewModel<GCAxxDeviceModelBase>
  {
    private readonly IChartAreaFactory _chartAreaFactory;

    private ILineOverTimeChartAreaViewModel _measurementValueChart;

    protected DocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
      : base(deviceModelManager)
    {
      _chartAreaFactory = chartAreaFactory;
    }

    public override bool IsAssociatedWithItem(IAssociableItem item)
    {
      return item is DevicePage;
    }

    protected override void InitializeDeviceDocComponents()
    {
      InitializeMeasurementValueChart();
    }

    protected override void AddValueOverTimeGraphsToCharts()
    {
      // Requires InitializeMeasurementValueChart to have run, since _measurementValueChart is only
      // assigned there.
      _measurementValueChart.AddGraph(
        "Position",
        new NumericSignalOverTimeDataSource(
          DeviceModel.GetSignal<PositionValueSignal>(),
          1.0),
        SignalColors.OverTimeValueColor);
    }

    private void InitializeMeasurementValueChart()
    {
      // Components are added in a fixed order: gauge first, then the chart, then the optional
      // inclinometer.
      AddDeviceDocComponent(new LinearEncoderGaugeViewModel(DeviceModel));
      ChartTitle chartTitle = new ChartTitle("Position over Time");
      // The Y axis is fixed to -100 mm through 4700 mm, and its ticks are then replaced with eight
      // equidistant steps.
      ChartAxisConfig chartAxisConfig = new ChartAxisConfig("Position", Unit.Millimeter, -100.0, 4700.0);
      _measurementValueChart = AddDeviceDocComponent(_chartAreaFactory.CreateLineOverTimeChartAreaViewModel(chartTitle, chartAxisConfig, null));
      _measurementValueChart.ManualAxisTickConfigAxisY = new EquidistantAxisTickConfig(8);

      if (HasOneDimensionalInclinationSensor())
      {
        AddDeviceDocComponent(new Inclinometer1DGaugeViewModel(DeviceModel));
      }
    }

    private bool HasOneDimensionalInclinationSensor()
    {
      // A device with both slopes yields false here, so no inclinometer gauge is added for it.
      return DeviceModel.HasLongitudinalSlope && !DeviceModel.HasLateralSlope;
    }

    private bool HasTwoDimensionalInclinationSensor()
    {
      return DeviceModel.HasLongitudinalSlope && DeviceModel.HasLateralSlope;
    }
  }
}
