using Ralrarex.Common.PluginInterfaces.Sensor;
using Caliburn.Micro;
using System.Reflection;

namespace Ralrarex.Plugins.Sensors.OF10
{
    public class SensorPlugin : SensorPluginBase
    {
        //-----------------------------
        //
        //  C O N S T R U C T O R S
        //
        //-----------------------------

        public SensorPlugin()
        {
            // Registers this assembly with Caliburn.Micro so its views are found by convention for
            // the plugin's view models.
            AssemblySource.Instance.Add(Assembly.GetAssembly(typeof(SensorPlugin)));
        }

        //-----------------------------
        //
        //  P R O P E R T I E S
        //
        //-----------------------------

        public override string PluginUniqueName => "OF10 Plugin";
        /// <summary>
        /// Unique and display name share the same value.
        /// </summary>
        public override string PluginDisplayName => "OF10 Plugin";
        public override int PluginMajorVersion => 1;
        public override int PluginMinorVersion => 0;
    }
}
