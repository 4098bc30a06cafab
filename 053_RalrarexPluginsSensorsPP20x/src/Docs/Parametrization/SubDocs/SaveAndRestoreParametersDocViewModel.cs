/*
 * Declares the save-and-restore parameters page, sorted at index 4 among the parametrization
 * sub-pages. It is offered only for models that are not flex sensors, and only under the
 * parametrization tab.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.PP20x.Parameters;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Common.Flex.Devices;

namespace Ralrarex.Plugins.Sensors.PP20x.Docs.Parametrization.SubDocs;

public sealed class SaveAndRestoreParametersDocViewModel : DeviceDocBaseViewModel<PP20xDeviceModelBase>, IDependOnItemAndModel
{
    public SaveAndRestoreParametersDocViewModel(IDeviceModelManager deviceModelManager)
        : base(deviceModelManager)
    {
        DisplayName = DocTitles.SaveAndRestoreParameters;
    }

    public override int SortingIndex => 4;

    /// <summary>
    /// The initialization hook is overridden with an empty body, so this page adds no components of
    /// its own.
    /// </summary>
    protected override void InitializeDeviceDocComponents()
    {
    }

    public bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel)
    {
        // Flex sensor models are excluded, matching the non-flex data-acquisition page.
        if (itemModel is IFlexSensor)
            return false;
        
        return item is ParametrizationTabbedDocViewModel;
    }
}
