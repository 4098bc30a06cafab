/*
 * Supplies the "Table Settings" group with sorting index 0, which attaches only to linearisation
 * table documents of the same device model type and ignores the item. Each InitializeComponents
 * call first disposes the existing containers and components, then rebuilds through
 * AddSettingsSection.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Linearisation;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Docs.ElementaryComponents.LinearisationTable;

namespace Ralrarex.Visuals.SensorPlugin.Groups.LinearisationTable;

public abstract class LinearisationTableGroupViewModelBase<TDeviceModel>(
    IDeviceModelManager deviceModelManager
) : ShowWhenAllReadGroupViewModelBase<TDeviceModel>(deviceModelManager)
    where TDeviceModel : DeviceModelBase
{
    public override string DisplayName => "Table Settings";

    public override int SortingIndex => 0;

    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
            => doc is LinearisationTableDocViewModelBase<TDeviceModel>;
    protected override void InitializeComponents()
    {
        DisposeDeviceGroupContainersAndComponents();

        AddSettingsSection();        
    }

    protected override void SetupRelevantParameterCollection()
    {
    }

    protected virtual void AddSettingsSection()
    {
        // When the device model lacks the enable parameter, no component is added here; subclasses
        // may override this method to add more.
        if (DeviceModel.HasParameter<ILinearizationTableEnableParameter>())
        {
            AddComponent(new DeviceGroupTextAndToggleSwitchViewModel(DeviceModel.GetParameter<ILinearizationTableEnableParameter>()));
        }
    }

}
