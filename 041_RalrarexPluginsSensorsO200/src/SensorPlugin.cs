/*
 * Plugin entry point that registers its own assembly with Caliburn.Micro and reports a fixed name
 * and version 1.0.
 */
using System.Reflection;
using Ralrarex.Common.PluginInterfaces.Sensor;

using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.O200
{
    public class SensorPlugin : SensorPluginBase
    {
        #region Construction

        public SensorPlugin()
        {
            // Adding the assembly to AssemblySource lets Caliburn.Micro find this plugin's views
            // by convention.
            AssemblySource.Instance.Add(Assembly.GetAssembly(typeof(SensorPlugin)));
        }

        #endregion

        #region Overrides

        public override string PluginUniqueName => "O200 Plugin";
        public override string PluginDisplayName => "O200 Plugin";
        public override int PluginMajorVersion => 1;
        public override int PluginMinorVersion => 0;
        #endregion
    }
}
