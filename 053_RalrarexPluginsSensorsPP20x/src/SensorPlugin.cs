using System.Reflection;
using Ralrarex.Common.PluginInterfaces.Sensor;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.PP20x
{
    /// <summary>
    /// The SensorPlugin is the entry point to any plugin. The name of this type must not be changed.
    /// The SensorPlugin class is specified in the name of the built dynamically linked library.
    /// E.g. Plugins/MyPlugin/MyPlugin.SensorPlugin.dll
    /// </summary>
    public class SensorPlugin : SensorPluginBase
    {
        /// <summary>
        /// Registering this assembly with Caliburn.Micro's AssemblySource lets the host locate the
        /// views and view models defined in this plugin; without it, they would not be resolved.
        /// </summary>
        public SensorPlugin() => AssemblySource.Instance.Add(Assembly.GetAssembly(typeof(SensorPlugin)));

        /// <summary>
        /// The unique name and display name are currently the same, yet only the unique name is
        /// meant to stay stable for identifying the plugin.
        /// </summary>
        public override string PluginUniqueName => "PP20H Family Plugin";
        public override string PluginDisplayName => "PP20H Family Plugin";
        public override int PluginMajorVersion => 1;
        public override int PluginMinorVersion => 0;
    }
}
