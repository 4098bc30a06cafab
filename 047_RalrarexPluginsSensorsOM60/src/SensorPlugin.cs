/*
 * Entry type for the OM60 sensor plugin. It reports a name and version 1.0, and on construction
 * registers its assembly with Caliburn.Micro.
 */
using Ralrarex.Common.PluginInterfaces.Sensor;
using Caliburn.Micro;
using System.Reflection;

namespace Ralrarex.Plugins.Sensors.OM60
{
    public class SensorPlugin : SensorPluginBase
    {
        public SensorPlugin()
        {
            // Adds this assembly to AssemblySource so that Caliburn.Micro can find the plugin's
            // views and view models by convention.
            AssemblySource.Instance.Add(Assembly.GetAssembly(typeof(SensorPlugin)));
        }

        /// <inheritdoc cref="ISensorPlugin.PluginUniqueName" />
        public override string PluginUniqueName => "OM60 Plugin";

        /// <inheritdoc cref="ISensorPlugin.PluginDisplayName" />
        public override string PluginDisplayName => "OM60 Plugin";

        /// <inheritdoc cref="ISensorPlugin.PluginMajorVersion" />
        public override int PluginMajorVersion => 1;

        /// <inheritdoc cref="ISensorPlugin.PluginMinorVersion" />
        public override int PluginMinorVersion => 0;
    }
}
