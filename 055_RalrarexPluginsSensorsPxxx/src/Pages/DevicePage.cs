/*
 * Defines the device page for this sensor family, named "Pxxx" by default, which forwards its
 * services to the base page and exposes a video link identifier.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.Texts;
using Ralrarex.Common.Services.LinkService;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin;

namespace Ralrarex.Plugins.Sensors.Pxxx.Pages
{
   public class DevicePage : DevicePageBase<PxxxDeviceModelBase>, IHaveVideoLink
   {
      public DevicePage( IDeviceModelManager deviceModelManager, ICoreServices coreServices, IPluginTextProvider textProvider ) : base( deviceModelManager, coreServices, textProvider )
      {
      }
      /// <summary>
      /// The protected setter lets the base page or subclasses replace this default name.
      /// </summary>
      public override string PageDisplayName { get; protected set; } = "Pxxx";

      public string VideoLinkId => "";
   }
}
