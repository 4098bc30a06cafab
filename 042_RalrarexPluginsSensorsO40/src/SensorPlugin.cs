/*
 * Identifies the O40 plugin by name and by version 1.0. When it is constructed, it adds its own
 * assembly to the Caliburn.Micro assembly source.
 */
using Ralrarex.Common.PluginInterfaces.Sensor;
using Caliburn.Micro;
using System.Reflection;

namespace Ralrarex.Plugins.Sensors.O40
{
    public class SensorPlugin : SensorPluginBase
    {
        public SensorPlugin()
        {
            // Without this, Caliburn.Micro's convention-based lookup would not search this
            // assembly for the views of its view models.
            AssemblySource.Instance.Add(Assembly.GetAssembly(typeof(SensorPlugin)));
        }

        /// <inheritdoc />
        public override string PluginUniqueName { get => "O40 Plugin"; }

        /// <inheritdoc />
        public override string PluginDisplayName { get => "O40 Plugin"; }

        /// <inheritdoc />
        public override int PluginMajorVersion { get => 1; }

        /// <inheritdoc />
        public override int PluginMinorVersion { get => 00; }
    }
}
