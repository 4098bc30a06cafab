/*
 * The plugin entry point gives its names and version 1.0.
 */
using Ralrarex.Common.PluginInterfaces.Sensor;
using Caliburn.Micro;
using System.Reflection;

namespace Ralrarex.Plugins.Sensors.H501xx
{
    public class SensorPlugin : SensorPluginBase
    {
        public SensorPlugin()
        {
            // Registers this assembly with Caliburn.Micro's AssemblySource.
            AssemblySource.Instance.Add(Assembly.GetAssembly(typeof(SensorPlugin)));
        }

        public override string PluginUniqueName => "H501xx Plugin";

        public override string PluginDisplayName => "H501xx Plugin";

        public override int PluginMajorVersion => 1;

        public override int PluginMinorVersion => 0;
    }
}
