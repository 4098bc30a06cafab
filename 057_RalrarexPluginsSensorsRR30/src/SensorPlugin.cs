/*
 * Entry point of the RR30 plugin, supplying its fixed unique name, display name and version 1.0.
 */
using System.Reflection;
using Ralrarex.Common.PluginInterfaces.Sensor;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.RR30
{
    public class SensorPlugin : SensorPluginBase
    {
        public SensorPlugin()
        {
            // Registers this assembly with Caliburn.Micro's AssemblySource, so the framework can
            // locate views for this plugin's view models.
            AssemblySource.Instance.Add(Assembly.GetAssembly(typeof(SensorPlugin)));
        }

        public override string PluginUniqueName { get; } = "RR30 Plugin";
        public override string PluginDisplayName { get; } = "RR30 Plugin";
        public override int PluginMajorVersion { get; } = 1;
        public override int PluginMinorVersion { get; } = 0;
    }
}
