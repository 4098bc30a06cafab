/*
 * Plugin entry point: it names the plugin, reports version 1.0 and registers this assembly with
 * Caliburn.Micro.
 */
using System.Reflection;

using Ralrarex.Common.PluginInterfaces.Sensor;

using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.Minetro
{
  public class SensorPlugin : SensorPluginBase
  {
    public SensorPlugin()
    {
      // Registering the assembly lets Caliburn.Micro find the views and view models in it, such as
      // DevicePage.
      AssemblySource.Instance.Add(Assembly.GetAssembly(typeof(SensorPlugin)));
    }

    public override string PluginUniqueName => "Minetro Plugin";

    public override string PluginDisplayName => "Minetro Plugin";

    public override int PluginMajorVersion => 1;

    public override int PluginMinorVersion => 0;
  }
}
