/*
 * Declares the R600V sensor plugin's names and version 1.0, and registers its assembly with
 * Caliburn.Micro.
 */
using System.Reflection;
using Ralrarex.Common.PluginInterfaces.Sensor;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.R600V
{
    public class SensorPlugin : SensorPluginBase
    {
        public SensorPlugin()
        {
            // Caliburn.Micro looks up views and view models by convention in AssemblySource, so
            // adding this assembly lets its types be found.
            AssemblySource.Instance.Add(Assembly.GetAssembly(typeof(SensorPlugin)));
        }

        public override string PluginUniqueName => " R600V Plugin";

        public override string PluginDisplayName => " R600V Plugin";

        public override int PluginMajorVersion => 1;

        public override int PluginMinorVersion => 0;
    }
}
