/*
 * Identifies the ULxx plugin by name and by version 1.0. Its constructor adds this assembly to
 * Caliburn.Micro's AssemblySource so that views in it can be found by convention.
 */
using System.Reflection;
using Ralrarex.Common.PluginInterfaces.Sensor;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.ULxx
{
    public class SensorPlugin : SensorPluginBase
    {
        public SensorPlugin()
        {
            AssemblySource.Instance.Add(Assembly.GetAssembly(typeof(SensorPlugin)));
        }

        public override string PluginUniqueName => "ULxx Plugin";
        public override string PluginDisplayName => "ULxx Plugin";
        public override int PluginMajorVersion => 1;
        public override int PluginMinorVersion => 0;
    }
}
