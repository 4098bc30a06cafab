using System.Reflection;
using Ralrarex.Common.PluginInterfaces.Sensor;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.DFON;

/// <summary>
/// SensorPlugin is the external plugin type of the DFON sensor plugin.
/// </summary>
public class SensorPlugin : SensorPluginBase
{
	public SensorPlugin()
	{
		// Caliburn.Micro must see this assembly to locate the plugin's views and view models by
		// naming convention.
		AssemblySource.Instance.Add(Assembly.GetAssembly(typeof(SensorPlugin)));
	}

	/// <summary>
	/// The unique name identifies the plugin to the host, so changing it makes it a different
	/// plugin.
	/// </summary>
	public override string PluginUniqueName => "DFON Plugin";

	public override string PluginDisplayName => "DFON Plugin";

	public override int PluginMajorVersion => 1;

	public override int PluginMinorVersion => 0;
}
