/*
 * Defines the PLPxx device page on top of the generic device page base, binds it to
 * PLPxxDeviceModelBase and marks it as a page that offers a video link.
 */
using Autofac;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.Texts;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.Services.LinkService;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.SensorPlugin;

namespace Ralrarex.Plugins.Sensors.PLPxx.Pages;

public class DevicePage( IDeviceModelManager deviceModelManager, ICoreServices coreServices, IPluginTextProvider textProvider) : DevicePageBase<PLPxxDeviceModelBase>(deviceModelManager, coreServices, textProvider), IHaveVideoLink
{
    /// <summary>
    /// Starts as "PLPxx", and the protected setter lets derived pages replace the name.
    /// </summary>
    public override string PageDisplayName
    {
        get;

        protected set;
    } = "PLPxx";

    public string VideoLinkId => string.Empty;
}
