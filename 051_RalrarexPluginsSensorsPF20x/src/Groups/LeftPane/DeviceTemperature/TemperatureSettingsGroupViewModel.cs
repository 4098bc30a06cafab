/*
 * Adds a temperature-settings group holding one label and combo box for the temperature unit
 * parameter. Its sorting index of 1 places it second, and it applies to every
 * flow-speed-and-temperature document.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.PF20x.Groups.LeftPane.DeviceTemperature;

public class TemperatureSettingsGroupViewModel : DeviceGroupBaseViewModel<IPF20xDeviceModel>
{
    /// <inheritdoc cref="TemperatureSettingsGroupViewModel" />
    public TemperatureSettingsGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
    {
    }

    /// <inheritdoc />
    public override string DisplayName => GroupTitles.TemperatureSettings;

    /// <inheritdoc />
    /// <remarks>This group should be the second group.</remarks>
    public override int SortingIndex => 1;

    /// <inheritdoc />
    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        // Unlike the media group, this check looks only at the document type, not at whether the
        // device model has a temperature unit parameter.
        return doc is
            Docs.Bases.FlowSpeedAndTemperatureDocViewModelBase;
    }

    /// <inheritdoc />
    protected override void InitializeDeviceGroupComponents()
    {
        // The created component is not used again, so the return value is discarded.
        _ = AddComponent(
            new DeviceGroupTextAndComboBoxViewModel(
                DeviceModel.GetParameter<ITemperatureUnitParameter>()));
    }
}
