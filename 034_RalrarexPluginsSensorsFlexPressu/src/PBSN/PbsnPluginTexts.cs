/*
 * Binds plugin text handling to PbsnDeviceModel through the generic base, adding nothing.
 */
using Ralrarex.Common.PluginInterfaces.Texts;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN;

public class PbsnPluginTexts : PluginTextsBase<PbsnDeviceModel>
{
}
