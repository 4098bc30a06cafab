/*
 * Plugin text provider typed to MinetroDeviceModelBase; it adds nothing to PluginTextsBase.
 */
using Ralrarex.Common.PluginInterfaces.Texts;

namespace Ralrarex.Plugins.Sensors.Minetro
{
  public class MinetroPluginTexts : PluginTextsBase<MinetroDeviceModelBase>
  {
    public MinetroPluginTexts()
    {
    }
  }
}
