/*
 * Settings group for measurement channel X2, attached to the X2 parametrization and monitoring
 * documents. It fills the base analog-mode and optional wire-mode properties from the X2
 * parameters, then hands off to the base to create the controls. It sorts at index 1, after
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

public class ChannelSettingsGroupX2ViewModel : ChannelSettingsGroupViewModelBase
{
    public ChannelSettingsGroupX2ViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
    {
    }

    public override string DisplayName => GroupTitles.ChannelSettings + " X2";
    
    public override int SortingIndex => 1;
    
    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        // Restricts the group to the two X2 channel documents.
        return doc is ParametrizationChannelX2DocViewModel || doc is MonitoringChannelX2DocViewModel;
    }

    protected override void InitializeDeviceGroupComponents()
    {
        // Read without a presence check.
        AnalogModeParameter = this.DeviceModel.GetParameter<IAnalogModeX2Parameter>();

        // When the model lacks this parameter, the property keeps its null default and the base
        // omits the control.
        if (this.DeviceModel.HasParameter<IWireModeX2Parameter>())
        {
            WireModeParameter = this.DeviceModel.GetParameter<IWireModeX2Parameter>();
        }
        
        // Has to follow the assignments because the base builds controls from the current property
        // values.
        base.InitializeDeviceGroupComponents();
    }
}
