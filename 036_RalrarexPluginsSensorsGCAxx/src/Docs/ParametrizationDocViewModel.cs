/*
 * View model for the parametrization document, built with the same dependencies as the monitoring
 * one, with sorting index 1, but it places no device access restriction.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.GCAxx.Docs;

public class ParametrizationDocViewModel : DocViewModelBase
{
  public ParametrizationDocViewModel(
      IDeviceModelManager deviceModelManager,
      IChartAreaFactory chartAreaFactory)
      : base(deviceModelManager, chartAreaFactory)
  {
  }

  public override int SortingIndex => 1;

  public override string DisplayName => DocTitles.Parametrization;
}
