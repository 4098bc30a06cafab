/*
 * Settings group for measurement channel X1, matching only the X1 parametrization and monitoring
 * documents. It loads the X1 analog-mode and, when present, wire-mode parameters into the base
 * properties before base initialization builds the controls. It shares sorting index 1 with the
 * other channel groups.
 */
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.AxMvp.Docs.Monitoring.SubDocs.MeasurementChannels.SubDocs;
using Ralrarex.Plugins.Sensors.AxMvp.Docs.Parametrization.SubDocs.MeasurementChannels.SubDocs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Plugins.Sensors.AxMvp.Parameters;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.AxMvp.Groups;

public class ChannelSettingsGroupX1ViewModel : ChannelSettingsGroupViewModelBase
{
    public ChannelSettingsGroupX1ViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
    {
    }

    public override string DisplayName => GroupTitles.ChannelSettings + " X1";
    
    public override int SortingIndex => 1;
    
    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        // Either document type qualifies, so the same group appears in both parametrization and
        // monitoring views of X1.
        return doc is ParametrizationChannelX1DocViewModel || doc is MonitoringChannelX1DocViewModel;
    }

    protected override void InitializeDeviceGroupComponents()
    {
        // Taken from the device model without checking HasParameter first.
        AnalogModeParameter = this.DeviceModel.GetParameter<IAnalogModeX1Parameter>();

        // Guarding with HasParameter leaves WireModeParameter null on devices without this
        // parameter, so no wire-mode control is created.
        if (this.DeviceModel.HasParameter<IWireModeX1Parameter>())
        {
            WireModeParameter = this.DeviceModel.GetParameter<IWireModeX1Parameter>();
        }
        
        // Called last so the base sees the parameters set above; calling it earlier would produce
        // an empty section.
        base.InitializeDeviceGroupComponents();
    }
}
