/*
 * Shows a single filter setting as a label with a text box in the left pane. Its sorting index of
 * 0 places it first among the device-temperature groups, and it attaches to every
 * flow-speed-and-temperature document.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Filter;
using Ralrarex.Plugins.Sensors.PF20x.Help;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.PF20x.Groups.LeftPane.DeviceTemperature;

/// <summary>
///     Represents a group which contains all possible filter setting parameters.
/// </summary>
public class FilterSettingsGroupViewModel : DeviceGroupBaseViewModel<IPF20xDeviceModel>
{
    /// <inheritdoc cref="FilterSettingsGroupViewModel" />
    public FilterSettingsGroupViewModel(IDeviceModelManager deviceModelManager,
        IHelpTipServiceAllocator helpTipServiceAllocator) : base(deviceModelManager)
    {
        // Registers this group with the help-tip allocator under the filter help id.
        helpTipServiceAllocator.Assign(this, HelpIds.Filter);
    }

    /// <inheritdoc />
    public override string DisplayName => GroupTitles.FilterSettings;

    /// <inheritdoc />
    /// <remarks>This group should be the first group.</remarks>
    public override int SortingIndex => 0;

    /// <inheritdoc />
    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        // Matches any document derived from the flow-speed-and-temperature base, without checking
        // whether the device model has a filter parameter.
        return doc is Docs.Bases.FlowSpeedAndTemperatureDocViewModelBase;
    }

    /// <inheritdoc />
    protected override void InitializeDeviceGroupComponents()
    {
        // The created component is not needed later, so the value returned by AddComponent is
        // discarded.
        _ = AddComponent(
            new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IFilterParameter>()));
    }
}
