/*
 * Provides plugin texts entirely through the generic base, bound to OF10DeviceModelBase.
 */
using Ralrarex.Common.PluginInterfaces.Texts;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Plugins.Sensors.OF10
{
    public class OF10PluginTexts : PluginTextsBase<OF10DeviceModelBase>
    {
    }
}
