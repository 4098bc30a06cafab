/*
 * Serves as the plugin's entry point, giving the host a unique name, a display name and version
 * 1.0. Its constructor also makes this assembly visible to Caliburn.Micro, and the rest of its
 * behaviour comes from SensorPluginBase.
 */
using System.Reflection;
using Autofac;
using Ralrarex.Common.PluginInterfaces.Sensor;
using Ralrarex.Common.PluginInterfaces.Texts;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.EAMxxx
{
    public class SensorPlugin : SensorPluginBase
    {
        public SensorPlugin()
        {
            // Adding this assembly to Caliburn.Micro's AssemblySource lets the framework find
            // views and view models defined here by convention; without it, the plugin's screens
            // would not be resolved.
            AssemblySource.Instance.Add(Assembly.GetAssembly(typeof(SensorPlugin)));
        }
        /// <summary>
        /// The unique name and the display name are the same string, so renaming one does not
        /// change the other.
        /// </summary>
        public override string PluginUniqueName => "EAMxxx Plugin";

        public override string PluginDisplayName => "EAMxxx Plugin";

        public override int PluginMajorVersion => 1;

        public override int PluginMinorVersion => 0;
    }  
}
