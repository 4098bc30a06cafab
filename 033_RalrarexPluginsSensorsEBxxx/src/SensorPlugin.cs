/*
 * Identifies the EBxxx plugin by name and version 1.0. It makes its assembly visible to
 * Caliburn.Micro when constructed.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.Sensor;
using Caliburn.Micro;
using System.Reflection;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.EBxxx
{
    public class SensorPlugin : SensorPluginBase
    {
        public SensorPlugin()
        {
            // Adds this assembly to Caliburn.Micro's AssemblySource, so convention-based view
            // lookup can find the plugin's views.
            AssemblySource.Instance.Add(Assembly.GetAssembly(typeof(SensorPlugin)));
        }

        public override string PluginUniqueName => "EBxxx Plugin";

        public override string PluginDisplayName => "EBxxx Plugin";

        public override int PluginMajorVersion => 1;

        public override int PluginMinorVersion => 0;
    }
}
