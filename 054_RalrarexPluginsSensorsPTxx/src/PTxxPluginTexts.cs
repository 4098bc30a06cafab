/*
 * Closes the generic plugin texts base over the PTxx device model and adds no members.
 */
using Ralrarex.Common.PluginInterfaces.Texts;
namespace Ralrarex.Plugins.Sensors.PTxx;

public class PTxxPluginTexts : PluginTextsBase<PTxxDeviceModelBase>
{
}
