using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.R600V.DeviceModels.Bases;
using Ralrarex.Plugins.Sensors.R600V.Pages;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.R600V.Docs.Parametrization;

/// <summary>
/// The <see cref="TabbedDeviceDocViewModelBase{R600VDeviceModelBase}"/> for the parametrization.
/// </summary>
public sealed class ParametrizationTabbedDocViewModel : TabbedDeviceDocViewModelBase<R600VDeviceModelBase>
{
    /// <inheritdoc />
    public ParametrizationTabbedDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager) => DisplayName = DocTitles.Parametrization;

    /// <inheritdoc />
    public override int SortingIndex => 1;

    /// <inheritdoc />
    public override bool IsAssociatedWithItem(IAssociableItem item) => item is DevicePage;
}
