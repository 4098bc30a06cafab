/*
 * Device page for AxMvp device models, passing its services straight to DevicePageBase and adding
 * only the page's display name.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.Texts;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin;

namespace Ralrarex.Plugins.Sensors.AxMvp.Pages;

public class DevicePage : DevicePageBase<AxMvpDeviceModelBase>
{
    /// <summary>
    /// Initialized here, but the protected setter still lets the base class change it.
    /// </summary>
    public override string PageDisplayName { get; protected set; } = "Ax Mvp";

    public DevicePage(IDeviceModelManager deviceModelManager, ICoreServices coreServices, IPluginTextProvider textProvider) : base(
        deviceModelManager, coreServices, textProvider)
    {
    }
}
