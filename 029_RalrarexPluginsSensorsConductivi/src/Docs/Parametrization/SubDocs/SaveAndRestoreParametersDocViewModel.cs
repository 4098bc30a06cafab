/*
 * Defines the parametrization sub-doc for saving and restoring parameters. It derives directly
 * from DeviceDocBaseViewModel instead of a chart base, so it takes only the device model manager
 * and no chart area factory.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.Conductivity.Docs.Parametrization.SubDocs;

public sealed class SaveAndRestoreParametersDocViewModel : DeviceDocBaseViewModel<ConductivityDeviceModelBase>
{
    public SaveAndRestoreParametersDocViewModel(
        IDeviceModelManager deviceModelManager
    ) : base(deviceModelManager)
    {
        DisplayName = DocTitles.SaveAndRestoreParameters;
    }

    /// <summary>
    /// Index 40 is the highest of the parametrization sub-doc indices 0, 10, 20, 30 and 40.
    /// </summary>
    public override int SortingIndex => 40;

    public override bool IsAssociatedWithItem(IAssociableItem? item)
    {
        return item is ParametrizationTabbedDocViewModel;
    }

    /// <summary>
    /// The override body is empty, so this class adds no device doc components here.
    /// </summary>
    protected override void InitializeDeviceDocComponents()
    {
    }
}
