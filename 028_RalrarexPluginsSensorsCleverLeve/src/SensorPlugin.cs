/*
 * Declares the plugin's identity and its version 1.0 to the host.
 */
using Caliburn.Micro;
using Ralrarex.Common.PluginInterfaces.Sensor;

namespace Ralrarex.Plugins.Sensors.CleverLevel
{
    public class SensorPlugin : SensorPluginBase
    {
        public SensorPlugin()
        {
            // Registers this assembly with Caliburn.Micro so view lookup can also search the
            // plugin's own types.
            AssemblySource.Instance.Add(System.Reflection.Assembly.GetAssembly(typeof(SensorPlugin)));
        }

        public override string PluginUniqueName => "PL20 Family Plugin";
        public override string PluginDisplayName => "PL20 Family Plugin";

        public override int PluginMajorVersion => 1;
        public override int PluginMinorVersion => 0;
    }
}
