using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.Texts;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin;

namespace Ralrarex.Plugins.Sensors.OMxx.Pages
{
    /// <summary>
    /// Device page shown for devices whose model derives from OMxxDeviceModelBase; the documents
    /// are associated with it.
    /// </summary>
    public class DevicePage : DevicePageBase<OMxxDeviceModelBase>
    {
        public DevicePage(IDeviceModelManager deviceModelManager, ICoreServices coreServices, IPluginTextProvider textProvider)
            : base(deviceModelManager, coreServices, textProvider)
        {
        }

        /// <inheritdoc />
        public override string PageDisplayName { get; protected set; } = "OMxx";
    }
}
