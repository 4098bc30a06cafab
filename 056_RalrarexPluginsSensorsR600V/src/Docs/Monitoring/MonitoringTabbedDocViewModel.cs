using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.R600V.DeviceModels.Bases;
using Ralrarex.Plugins.Sensors.R600V.Pages;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.R600V.Docs.Monitoring;

/// <summary>
/// The <see cref="TabbedDeviceDocViewModelBase{R600VDeviceModelBase}"/> for the monitoring.
/// </summary>
public sealed class MonitoringTabbedDocViewModel : TabbedDeviceDocViewModelBase<R600VDeviceModelBase>
{
    /// <inheritdoc />
    public MonitoringTabbedDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager) => DisplayName = DocTitles.Monitoring;

    /// <inheritdoc />
    public override int SortingIndex => 0;

    /// <inheritdoc />
    public override bool IsAssociatedWithItem(IAssociableItem item) => item is DevicePage;
}
