/*
 * Settings group for measurement channel X0, shown on the X0 parametrization and monitoring
 * documents. It pulls the X0 analog-mode and wire-mode parameters from the device model into the
 * base properties, then lets the base build the controls. It sorts after the general settings
 * group, whose index is 0.
 */
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.AxMvp.Docs.Monitoring.SubDocs.MeasurementChannels.SubDocs;
using Ralrarex.Plugins.Sensors.AxMvp.Docs.Parametrization.SubDocs.MeasurementChannels.SubDocs;
using Ralrarex.Plugins.Sensors.AxMvp.Parameters;
using Ralrarex.Visuals.SensorPlugin.Groups;

namespace Ralrarex.Plugins.Sensors.AxMvp.Groups;

public class ChannelSettingsGroupX0ViewModel : ChannelSettingsGroupViewModelBase
{
    public ChannelSettingsGroupX0ViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
    {
    }

    public override string DisplayName => GroupTitles.ChannelSettings + " X0";

    public override int SortingIndex => 1;

    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        return doc is ParametrizationChannelX0DocViewModel || doc is MonitoringChannelX0DocViewModel;
    }

    protected override void InitializeDeviceGroupComponents()
    {
        // Fetched without a presence check, unlike wire mode below.
        AnalogModeParameter = this.DeviceModel.GetParameter<IAnalogModeX0Parameter>();

        // Wire mode is optional per device model; when it is missing, WireModeParameter stays null
        // and the base skips its control.
        if (this.DeviceModel.HasParameter<IWireModeX0Parameter>())
        {
            WireModeParameter = this.DeviceModel.GetParameter<IWireModeX0Parameter>();
        }

        // Must run after both assignments, since the base reads the properties to decide which
        // controls to add.
        base.InitializeDeviceGroupComponents();
    }
}
