/*
 * Left-pane group for speed condition monitoring, attached only to the speed condition-monitoring
 * document. It holds a single combo box for the speed unit, and unlike its sibling groups it
 * assigns no help tip.
 */
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.EBxxx.Groups.LeftPane.ConditionMonitoring;

using Docs.ConditionMonitoring.SubDocs;

public class SpeedMonitoringGroupViewModel : DeviceGroupBaseViewModel<EBxxxDeviceModelBase>
{
    public SpeedMonitoringGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
    {
    }

    public override int SortingIndex => 1;

    public override string DisplayName => GroupTitles.SpeedMonitoring;
    
    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        return doc is SpeedCmDocViewModel;
    }

    protected override void InitializeDeviceGroupComponents()
    {   
        // The speed unit is fetched through its interface with no HasParameter guard, so any model
        // reaching this document must expose it.
        AddComponent(new DeviceGroupTextAndComboBoxViewModel("Speed unit", DeviceModel.GetParameter<ISpeedUnitParameter>()));
    }
}
