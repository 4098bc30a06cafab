/*
 * Declares the plugin's identity: its name and version 1.0.
 */
using Ralrarex.Common.PluginInterfaces.Sensor;
using Caliburn.Micro;
using System.Reflection;

namespace Ralrarex.Plugins.Sensors.PADxx
{
    public class SensorPlugin : SensorPluginBase
    {
        public SensorPlugin()
        {
            // Adding this assembly to Caliburn's AssemblySource lets convention-based view
            // location find the views defined in it.
            AssemblySource.Instance.Add(Assembly.GetAssembly(typeof(SensorPlugin)));
        }

        public override string PluginUniqueName => "PADxx Plugin";
        public override string PluginDisplayName => "PADxx Plugin";
        public override int PluginMajorVersion => 1;
        public override int PluginMinorVersion => 0;
    }
}
