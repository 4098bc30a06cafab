/*
 * Declares the OTxxx sensor plugin with a fixed unique name, display name and version 1.0.
 */
using System.Reflection;
using Ralrarex.Common.PluginInterfaces.Sensor;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.OTxxx
{
    public class SensorPlugin : SensorPluginBase
    {
        public SensorPlugin()
        {
            // Registers this assembly with Caliburn.Micro so that its views and view models can be
            // found by convention.
            AssemblySource.Instance.Add(Assembly.GetAssembly(typeof(SensorPlugin)));
        }

        public override string PluginUniqueName => "OTxxx Plugin";

        public override string PluginDisplayName => "OTxxx Plugin";

        public override int PluginMajorVersion => 1;

        public override int PluginMinorVersion => 0;
    }
}
