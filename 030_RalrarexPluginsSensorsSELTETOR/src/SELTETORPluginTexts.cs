/*
 * Plugin text set for SELTETOR device models, adding nothing to the base.
 */
using Ralrarex.Common.PluginInterfaces.Texts;

namespace Ralrarex.Plugins.Sensors.SELTETOR;

public class SELTETORPluginTexts : PluginTextsBase<SELTETORDeviceModelBase>
{
}
