/*
 * Right-pane group that shows live measurement readings. It attaches to any document deriving from
 * DisplayDocViewModelBase or RelayDocViewModelBase, reports IsOnAlternativePane as true, and holds
 * a single MeasurementValueViewModel built from the group's DeviceModel.
 */
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Plugins.Sensors.DFON.Docs.Bases;
using Ralrarex.Plugins.Sensors.DFON.Groups.RightPane.MeasurementValue;

namespace Ralrarex.Plugins.Sensors.DFON.Groups.RightPane;

public class MeasurementGroupViewModel : DeviceGroupBaseViewModel<DfonDeviceModelBase>
{
    public MeasurementGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
    {
    }

    public override string DisplayName => GroupTitles.Measurement;

    public override int SortingIndex => 0;

    public override bool IsOnAlternativePane => true;

    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        return doc is DisplayDocViewModelBase or RelayDocViewModelBase;
    }

    protected override void InitializeDeviceGroupComponents()
    {
        // The value view model subscribes to device signals in its own constructor, so it starts
        // updating as soon as it is created.
        AddComponent(new MeasurementValueViewModel(DeviceModel));
    }
}
