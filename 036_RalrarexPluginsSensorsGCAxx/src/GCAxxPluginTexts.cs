/*
 * Gets its plugin texts from the shared base, typed on GCAxxDeviceModelBase.
 */
using Ralrarex.Common.PluginInterfaces.Texts;

namespace Ralrarex.Plugins.Sensors.GCAxx;

public class GCAxxPluginTexts : PluginTextsBase<GCAxxDeviceModelBase>
{
    
}
