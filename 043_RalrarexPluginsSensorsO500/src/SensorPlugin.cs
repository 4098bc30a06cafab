/*
 * Entry point of the O500 plugin, reporting its unique and display names and version 1.0.
 */
using System.Reflection;
using Caliburn.Micro;
using Ralrarex.Common.PluginInterfaces.Sensor;

namespace Ralrarex.Plugins.Sensors.O500
{
    public class SensorPlugin : SensorPluginBase
    {
        public SensorPlugin()
        {
            // Registering this assembly with Caliburn.Micro's AssemblySource lets the framework
            // find the plugin's views and view models by convention.
            AssemblySource.Instance.Add(Assembly.GetAssembly(typeof(SensorPlugin)));
        }

        public override string PluginUniqueName => "O500 Plugin";

        public override string PluginDisplayName => "O500 Plugin";

        public override int PluginMajorVersion => 1;

        public override int PluginMinorVersion => 0;
    }
}
