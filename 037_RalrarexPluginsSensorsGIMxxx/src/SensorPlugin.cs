/*
 * Identifies the GIMxxx sensor plugin by name and version 1.0. On construction, it adds its own
 * assembly to Caliburn.Micro's AssemblySource.
 */
using Ralrarex.Common.PluginInterfaces.Sensor;
using Caliburn.Micro;
using System.Reflection;

namespace Ralrarex.Plugins.Sensors.GIMxxx
{
    public class SensorPlugin : SensorPluginBase
    {
        public SensorPlugin()
        {
            // Caliburn.Micro searches the assemblies listed in AssemblySource for views, so this
            // registration makes this assembly's views findable.
            AssemblySource.Instance.Add(Assembly.GetAssembly(typeof(SensorPlugin)));
        }
        public override string PluginUniqueName => "GIMxxx Plugin";

        public override string PluginDisplayName => "GIMxxx Plugin";

        public override int PluginMajorVersion => 1;

        public override int PluginMinorVersion => 0;
    }
}
