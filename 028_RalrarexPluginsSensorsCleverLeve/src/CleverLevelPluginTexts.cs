using Ralrarex.Common.PluginInterfaces.Texts;

namespace Ralrarex.Plugins.Sensors.CleverLevel;

/// <summary>
/// Supplies the plugin's help texts for CleverLevel device models; all behaviour comes from the
/// base class.
/// </summary>
public class CleverLevelPluginTexts : PluginTextsBase<CleverLevelDeviceModelBase>
{
}
