/*
 * Device page for every Minetro model, built on DevicePageBase with the model manager, core
 * services and text provider; only its display name is set here.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.Texts;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin;

namespace Ralrarex.Plugins.Sensors.Minetro.Pages
{
  public class DevicePage : DevicePageBase<MinetroDeviceModelBase>
  {
    /// <summary>
    /// The same fixed name is shown whichever Minetro model is connected.
    /// </summary>
    public override string PageDisplayName { get; protected set; } = "O500";

    public DevicePage(IDeviceModelManager deviceModelManager, ICoreServices coreServices, IPluginTextProvider textProvider)
      : base(deviceModelManager, coreServices, textProvider)
    {
    }
  }
}
