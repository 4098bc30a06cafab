/*
 * Binds the shared plugin text base to PfmhDeviceModel and adds no texts.
 */
using Ralrarex.Common.PluginInterfaces.Texts;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH;

public class PfmhPluginTexts : PluginTextsBase<PfmhDeviceModel>
{
    public PfmhPluginTexts()
    {
    }
}
