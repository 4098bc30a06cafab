/*
 * Entry object that names the plugin and gives its version as 1.0. Its constructor adds the
 * plugin's own assembly to Caliburn.Micro's AssemblySource, which lets the framework find views
 * and view models in this assembly.
 */
using System.Reflection;
using Ralrarex.Common.PluginInterfaces.Sensor;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature
{
    public class SensorPlugin : SensorPluginBase
    {
        public SensorPlugin()
        {
            AssemblySource.Instance.Add(Assembly.GetAssembly(typeof(SensorPlugin)));
        }

        /// <inheritdoc />
        public override string PluginUniqueName => "Flex Temperature Plugin";

        /// <inheritdoc />
        public override string PluginDisplayName => "Flex Temperature Plugin";

        /// <inheritdoc />
        public override int PluginMajorVersion => 1;

        /// <inheritdoc />
        public override int PluginMinorVersion => 0;
    }
}
