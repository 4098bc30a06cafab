/*
 * Plugin entry type with a fixed name and version 1.0. Its constructor registers this assembly
 * with Caliburn.Micro's AssemblySource so that views and view models defined here can be located.
 */
using System.Reflection;
using Ralrarex.Common.PluginInterfaces.Sensor;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.Selrivan
{
    public class SensorPlugin : SensorPluginBase
    {
        public SensorPlugin()
        {
            AssemblySource.Instance.Add(Assembly.GetAssembly(typeof(SensorPlugin)));
        }

        public override string PluginUniqueName => "Selrivan Plugin";

        public override string PluginDisplayName => "Selrivan Plugin";
        
        public override int PluginMajorVersion => 1;
        
        public override int PluginMinorVersion => 0;
    }
}
