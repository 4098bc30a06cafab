using Ralrarex.Common.PluginInterfaces.Texts;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.CPX;

/// <summary>
/// Texts for this plugin, keyed to CpxDeviceModel; it adds nothing to the base class.
/// </summary>
public class CpxPluginTexts : PluginTextsBase<CpxDeviceModel>
{
}
