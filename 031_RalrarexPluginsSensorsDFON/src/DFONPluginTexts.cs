/*
 * Declares an empty plugin text type tied to DfonDeviceModelBase through its generic base.
 */
using Ralrarex.Common.PluginInterfaces.Texts;

namespace Ralrarex.Plugins.Sensors.DFON;

public class DfonPluginTexts : PluginTextsBase<DfonDeviceModelBase>
{
}
