/*
 * Settings group for measurement channel X3, used on the X3 parametrization and monitoring
 * documents. It copies the X3 analog-mode parameter and, if the model has one, the X3 wire-mode
 * parameter into the base properties before the base creates the controls. Index 1 places it after
 * general settings.
 */
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.AxMvp.Docs.Monitoring.SubDocs.MeasurementChannels.SubDocs;
using Ralrarex.Plugins.Sensors.AxMvp.Docs.Parametrization.SubDocs.MeasurementChannels.SubDocs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Plugins.Sensors.AxMvp.Parameters;

namespace Ralrarex.Plugins.Sensors.AxMvp.Groups;

public class ChannelSettingsGroupX3ViewModel : ChannelSettingsGroupViewModelBase
{
    public ChannelSettingsGroupX3ViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
    {
    }

    public override string DisplayName => GroupTitles.ChannelSettings + " X3";

    public override int SortingIndex => 1;
    
    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        // Restricts the group to the two X3 channel documents.
        return doc is ParametrizationChannelX3DocViewModel || doc is MonitoringChannelX3DocViewModel;
    }

    protected override void InitializeDeviceGroupComponents()
    {
        // Read without a presence check.
        AnalogModeParameter = this.DeviceModel.GetParameter<IAnalogModeX3Parameter>();
        
        // A device model without the X3 wire-mode parameter leaves the property null, so its
        // control is skipped.
        if (this.DeviceModel.HasParameter<IWireModeX3Parameter>())
        {
            WireModeParameter = this.DeviceModel.GetParameter<IWireModeX3Parameter>();
        }
        
        // Runs after the properties are set, since the base decides from them which controls to
        // add.
        base.InitializeDeviceGroupComponents();
    }
}
