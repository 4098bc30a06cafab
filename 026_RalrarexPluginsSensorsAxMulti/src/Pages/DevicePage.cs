/*
 * Device page for AxMulti device models, titled "Ax Multi". The constructor only hands its
 * services to the base page.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.Texts;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin;

namespace Ralrarex.Plugins.Sensors.AxMulti.Pages;

public class DevicePage : DevicePageBase<AxMultiDeviceModelBase>
{

    /// <summary>
    /// The setter is protected, so only this class hierarchy can retitle the page.
    /// </summary>
    public override string PageDisplayName { get; protected set; } = "Ax Multi";
    public DevicePage(IDeviceModelManager deviceModelManager, ICoreServices coreServices, IPluginTextProvider textProvider)
        : base(deviceModelManager, coreServices, textProvider)
    {
    }
}
