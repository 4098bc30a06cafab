/*
 * View model for the monitoring document: it takes sorting index 0 and its title from DocTitles,
 * and turns on device access restriction for each group member attached, turning it off again on
 * detach.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

namespace Ralrarex.Plugins.Sensors.GCAxx.Docs;

public class MonitoringDocViewModel : DocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>
{
  public MonitoringDocViewModel(
      IDeviceModelManager deviceModelManager,
      IChartAreaFactory chartAreaFactory)
      : base(deviceModelManager, chartAreaFactory)
  {
  }

  public override int SortingIndex => 0;

  public override string DisplayName => DocTitles.Monitoring;

  /// <summary>
  /// Passes true; a null instance is skipped by the null-conditional call, so nothing happens.
  /// </summary>
  public void Attach(IHaveDeviceAccessRestriction? instance)
  {
    instance?.RestrictDeviceAccess(true);
  }

  public void Detach(IHaveDeviceAccessRestriction instance)
  {
    // Passes false to undo what Attach set; a null instance is again skipped.
    instance?.RestrictDeviceAccess(false);
  }
}
