/*
 * Provides the Switches tabbed sub-document under the Parametrization tab, hiding it only for flex
 * sensors whose device model is an LxFS-base model.
 */
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Docs.Parametrization.SubDocs.Switch;

public sealed class SwitchParametrizationTabbedDocViewModel : TabbedDeviceDocViewModelBase<CleverLevelDeviceModelBase>,
    IDependOnItemAndModel
{
    /// <summary>
    /// Keeps the manager given to the constructor so the association check can resolve a flex
    /// sensor's device model.
    /// </summary>
    private readonly IDeviceModelManager _deviceModelManager;

    public SwitchParametrizationTabbedDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
    {
        DisplayName = DocTitles.Switches;
        _deviceModelManager = deviceModelManager;
    }

    /// <summary>
    /// Unlike the local user interface check, a non-flex model passes here: a non-flex model under
    /// the Parametrization tab returns true, while a flex sensor resolving to an LxFS-base model
    /// returns false.
    /// </summary>
    public bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel)
    {
        return item is ParametrizationTabbedDocViewModel && (itemModel is not IFlexSensor flexSensor ||
                                                             _deviceModelManager.GetDeviceModelFor(flexSensor) is not
                                                                 CleverLevelFlexDeviceModelLxFSBase);
    }
}
