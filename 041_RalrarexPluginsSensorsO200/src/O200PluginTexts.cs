/*
 * Empty subclass that binds PluginTextsBase to O200DeviceModelBase.
 */
using Ralrarex.Common.PluginInterfaces.Texts;

namespace Ralrarex.Plugins.Sensors.O200;

public class O200PluginTexts : PluginTextsBase<O200DeviceModelBase>
{
}
