/*
 * Provides the Local User Interface sub-document of the Parametrization tab, shown only for flex
 * sensors whose device model is a 3014 or 3003 model; its component setup is left empty.
 */
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Docs.Parametrization.SubDocs;

public sealed class LocalUserInterfaceParametrizationDocViewModel : DeviceDocBaseViewModel<CleverLevelDeviceModelBase>,
    IDependOnItemAndModel
{
    public LocalUserInterfaceParametrizationDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
    {
        DisplayName = DocTitles.LocalUserInterface;
    }

    public override int SortingIndex => 3;

    /// <summary>
    /// All three tests must pass: the parent must be the Parametrization tab, the item model a flex
    /// sensor, and its resolved device model one of the two listed types, so a non-flex model is
    /// always rejected.
    /// </summary>
    public bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel)
    {
        return item is ParametrizationTabbedDocViewModel && itemModel is IFlexSensor flexSensor &&
               _deviceModelManager.GetDeviceModelFor(flexSensor) is CleverLevelFlexDeviceModel3014 or
                   CleverLevelFlexDeviceModel3003;
    }

    protected override void InitializeDeviceDocComponents()
    {
    }
}
