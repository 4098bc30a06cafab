/*
 * Base view model for a settings group that adds a "Device function" section to an AxMvp device's
 * editor and fills it with controls for up to two long-valued parameters. Subclasses assign
 * AnalogModeParameter and WireModeParameter, then call InitializeDeviceGroupComponents here, which
 * reads them to decide which controls to create. Used directly, the group is titled general
 * settings, sorts first and attaches to chart documents.
 */
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Plugins.Sensors.AxMvp.Docs.Bases;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.AxMvp.Groups;

public abstract class ChannelSettingsGroupViewModelBase : DeviceGroupBaseViewModel<AxMvpDeviceModelBase>
{
    protected ChannelSettingsGroupViewModelBase(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
    {
    }

    public override string DisplayName => GroupTitles.GeneralSettings;

    public override int SortingIndex => 0;

    /// <summary>
    /// The group is offered only for documents that are, or derive from, ChartDocViewModelBase; the
    /// item argument is ignored.
    /// </summary>
    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        return doc is ChartDocViewModelBase;
    }

    /// <summary>
    /// Set by a subclass before base initialization runs; while null, no combo box is built for it.
    /// </summary>
    protected ILongParameter AnalogModeParameter { get; set; }

    /// <summary>
    /// Stays null unless a subclass assigns it, so a device without a wire-mode parameter gets no
    /// wire-mode control.
    /// </summary>
    protected ILongParameter WireModeParameter { get; set; } = null;

    /// <summary>
    /// Builds the section first, then adds analog mode before wire mode, which sets the order of
    /// the controls in the section.
    /// </summary>
    protected override void InitializeDeviceGroupComponents()
    {
        var generalSubGroup = this.AddSection(new DeviceGroupSectionViewModel("Device function"));

        // Each control is added only if its parameter was set, so the section can end up with
        // zero, one or two controls.
        if (AnalogModeParameter is not null)
        {
            var analogModeParameter = new DeviceGroupComboBoxViewModel(AnalogModeParameter);
            generalSubGroup.AddComponent(analogModeParameter);
        }

        if (WireModeParameter is not null)
        {
            var wireModeParameter = new DeviceGroupTextAndComboBoxViewModel(WireModeParameter);
            generalSubGroup.AddComponent(wireModeParameter);
        }
    }
}
