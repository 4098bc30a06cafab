/*
 * Declares the PbmxDeviceModel device page, titled "PBMx", with all behaviour inherited from
 * DevicePageBase.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.Texts;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Pages
{
  public class DevicePage : DevicePageBase<PbmxDeviceModel>
  {
    public override string PageDisplayName { get; protected set; } = "PBMx";

    public DevicePage(IDeviceModelManager deviceModelManager, ICoreServices coreServices, IPluginTextProvider textProvider)
      : base(deviceModelManager, coreServices, textProvider)
    {

    }
  }
}
