/*
 * Defines the device page for the HOGxxx model. All behaviour comes from the base class, and this
 * class only sets the page's display name.
 */
using Ralrarex.Common.PluginInterfaces.Texts;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.Interfaces;
using Ralrarex.Visuals.SensorPlugin;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Pages;

public class DevicePage : DevicePageBase<HOGxxxDeviceModelBase>
{
    /// <summary>
    /// The setter is protected, so a subclass can replace this default title.
    /// </summary>
    public override string PageDisplayName { get; protected set; } = "HOGxxx";

    public DevicePage(IDeviceModelManager deviceModelManager, ICoreServices coreServices, IPluginTextProvider textProvider)
        : base(deviceModelManager, coreServices, textProvider)
    {
    }
}
