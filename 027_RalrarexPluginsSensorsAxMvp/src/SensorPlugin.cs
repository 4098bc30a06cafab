/*
 * Entry class of the plugin. Its constructor adds this assembly to Caliburn.Micro's AssemblySource
 * so the framework can find the views and view models in it by convention. It reports one fixed
 * string as both its unique name and its display name, and gives its version as 1.0.
 */
namespace Ralrarex.Plugins.Sensors.AxMvp
{
    using System.Reflection;

    using Ralrarex.Common.PluginInterfaces.Sensor;

    using Caliburn.Micro;

    public class SensorPlugin : SensorPluginBase
    {
        public SensorPlugin()
        {
            AssemblySource.Instance.Add(Assembly.GetAssembly(typeof(SensorPlugin)));
        }

        /// <summary>
        /// Gets unique plugin name.
        /// </summary>
        public override string PluginUniqueName => "Ax Mvp Plugin";

        /// <summary>
        /// Gets plugin display name.
        /// </summary>
        public override string PluginDisplayName => "Ax Mvp Plugin";

        public override int PluginMajorVersion => 1;

        public override int PluginMinorVersion => 0;
    }
}
