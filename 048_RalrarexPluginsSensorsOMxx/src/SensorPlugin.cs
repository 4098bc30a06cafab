using Ralrarex.Common.PluginInterfaces.Sensor;
using Caliburn.Micro;
using System.Reflection;

namespace Ralrarex.Plugins.Sensors.OMxx
{
    /// <summary>
    /// The plugin class to created when loading the plugin.
    /// Inherits from Caliburn Micro PropertyChangedBase, so all properties you want to have events from need to be set accordingly.
    /// </summary>
    public class SensorPlugin : SensorPluginBase
    {
        public SensorPlugin()
        {
            // Adds this plugin's assembly to Caliburn.Micro's assembly source so its views and
            // view models can be found.
            AssemblySource.Instance.Add(Assembly.GetAssembly(typeof(SensorPlugin)));
        }

        #region IPlugin

        /// <summary>
        /// A simple plugin name.
        /// </summary>
        public override string PluginUniqueName => "OMxx Plugin";

        /// <summary>
        /// The same for english and german.
        /// </summary>
        public override string PluginDisplayName => "OMxx Plugin";

        /// <summary>
        /// The host reads the plugin version from these two values, here 1.0.
        /// </summary>
        public override int PluginMajorVersion => 1;
        public override int PluginMinorVersion => 0;

        #endregion
    }

}
