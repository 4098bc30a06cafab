/*
 * Declares the text provider for the 101015 model, adding nothing to its base.
 */
using Ralrarex.Common.PluginInterfaces.Texts;
namespace Ralrarex.Plugins.Sensors.ULxx;

public class ULxxPluginTexts : PluginTextsBase<ULxxDeviceModel101015>;
