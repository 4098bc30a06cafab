/*
 * Left-pane "LED settings" group offered with any data acquisition document. It builds an optional
 * General settings section with the display mode, then one section each for the red, green and
 * blue LED, each holding period and duty cycle text boxes. Each section is created through
 * AddSection, whose return value receives the components.
 */
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.R600V.DeviceModels.Bases;
using Ralrarex.Plugins.Sensors.R600V.Docs.Bases;
using Ralrarex.Plugins.Sensors.R600V.Parameters.Led;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.R600V.Groups.LeftPane;

/// <summary>
/// The ViewModel for the "LED settings" group.
/// </summary>
public class LedSettingsGroupViewModel : DeviceGroupBaseViewModel<R600VDeviceModelBase>
{
    /// <inheritdoc />
    public LedSettingsGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager) { }

    /// <inheritdoc />
    public override string DisplayName => "LED settings";

    /// <inheritdoc />
    public override int SortingIndex => 5;

    /// <inheritdoc />
    public override bool IsGroupAssociatedWith(IItemModelContainer? item, IDocViewModel doc) => doc is DataAcquisitionDocViewModelBase;

    /// <inheritdoc />
    protected override void InitializeDeviceGroupComponents()
    {
        // Display mode is optional, so its section is added only when the model has the parameter;
        // without it the group starts with the red section.
        if (DeviceModel.HasParameter<LedDisplayModeParameter>())
        {
            // The section is added and filled in one chained call.
            AddSection(new DeviceGroupSectionViewModel("General settings")).AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<LedDisplayModeParameter>()));
        }
        // The colour parameters are requested without a HasParameter check, unlike display mode.
        var redSection = AddSection(new DeviceGroupSectionViewModel("Red LED"));
        redSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<LedPeriodRedParameter>()));
        redSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<LedDutyCycleRedParameter>()));
        var greenSection = AddSection(new DeviceGroupSectionViewModel("Green LED"));
        greenSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<LedPeriodGreenParameter>()));
        greenSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<LedDutyCycleGreenParameter>()));
        // Sections are added red, green, then blue, each with period before duty cycle.
        var blueSection = AddSection(new DeviceGroupSectionViewModel("Blue LED"));
        blueSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<LedPeriodBlueParameter>()));
        blueSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<LedDutyCycleBlueParameter>()));
    }
}
