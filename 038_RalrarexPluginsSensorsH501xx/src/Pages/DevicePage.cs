/*
 * Supplies the device page for H501xx device models: it binds the generic base page to
 * H501xxDeviceModelBase, sets the display name to "H501xx" and passes its three injected services
 * unchanged to the base constructor.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.Texts;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.H501xx.Pages
{
    public class DevicePage : DevicePageBase<H501xxDeviceModelBase>
    {
        public override string PageDisplayName { get; protected set; } = "H501xx";

        public DevicePage(IDeviceModelManager deviceModelManager, ICoreServices coreServices, IPluginTextProvider textProvider)
            : base(deviceModelManager, coreServices, textProvider)
        { }
    }
}
