/*
 * Identifies the conductivity plugin to the host by name and by version 1.0, using the same string
 * for the unique name and the display name.
 */
using System.Reflection;
using Ralrarex.Common.PluginInterfaces.Sensor;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.Conductivity
{
    public class SensorPlugin : SensorPluginBase
    {
        public SensorPlugin()
        {
            // Adding this assembly to Caliburn.Micro's AssemblySource lets its convention-based
            // view location find the views and view models in this plugin.
            AssemblySource.Instance.Add(Assembly.GetAssembly(typeof(SensorPlugin)));
        }

        public override string PluginUniqueName
        {
            get { return "Conductivity Family Plugin"; }
        }

        public override string PluginDisplayName
        {
            get { return "Conductivity Family Plugin"; }
        }

        public override int PluginMajorVersion
        {
            get { return 1; }
        }

        public override int PluginMinorVersion
        {
            get { return 0; }
        }
    }
}
