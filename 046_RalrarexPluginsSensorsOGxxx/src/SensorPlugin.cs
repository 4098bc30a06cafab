/*
 * Registers the OGxxx sensor plugin under fixed names with version 1.0.
 */
using System.Reflection;
using Ralrarex.Common.PluginInterfaces.Sensor;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.OGxxx
{
    public class SensorPlugin : SensorPluginBase
    {
        public SensorPlugin()
        {
            // Adding this assembly to Caliburn.Micro's AssemblySource lets the framework find
            // views for the view models defined here.
            AssemblySource.Instance.Add(Assembly.GetAssembly(typeof(SensorPlugin)));
        }

        public override string PluginUniqueName => "OGxx Plugin";

        public override string PluginDisplayName => "OGxx Plugin";

        public override int PluginMajorVersion => 1;

        public override int PluginMinorVersion => 0;
    }
}
