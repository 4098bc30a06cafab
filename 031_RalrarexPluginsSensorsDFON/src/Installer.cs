using Autofac;
using Ralrarex.Common.App;

namespace Ralrarex.Plugins.Sensors.DFON;

/// <summary>
/// Installer for the DFON sensor plugin.
/// </summary>
public class Installer : SensorPluginInstaller
{
	/// <summary>
	/// Registration order follows the base installer's helpers; the type provider decides which
	/// device model the host builds per sensor.
	/// </summary>
	protected override void Load(ContainerBuilder builder)
	{
		RegisterSensorCommons(builder);

		RegisterSensorPlugin<SensorPlugin>(builder);

		// The device model type provider resolves which device model to be instantiated for a concrete sensor device.
		RegisterDeviceModelTypeProvider<DFONDeviceModelTypeProvider>(builder);

		RegisterPluginTexts<DfonPluginTexts>(builder);

		// Makes stored help tips available to the plugin texts.
		RegisterHelpTipStorage(builder);
	}
}
