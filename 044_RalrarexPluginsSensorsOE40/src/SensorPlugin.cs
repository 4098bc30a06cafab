/*
 * Declares the OE40 plugin's unique name, display name and version 1.0 to the host.
 */
using Ralrarex.Common.PluginInterfaces.Sensor;
using Caliburn.Micro;
using System.Reflection;

namespace Ralrarex.Plugins.Sensors.OE40
{
    public class SensorPlugin : SensorPluginBase
    {
        #region Construction

        public SensorPlugin()
        {
            // Adding this assembly to Caliburn.Micro's AssemblySource lets its convention-based
            // view lookup find the views for the view models defined here.
            AssemblySource.Instance.Add(Assembly.GetAssembly(typeof(SensorPlugin)));
        }

        #endregion

        #region Overrides

        public override string PluginUniqueName => "OE40 Plugin";
        public override string PluginDisplayName => "OE40 Plugin";
        public override int PluginMajorVersion => 1;
        public override int PluginMinorVersion => 0;

        #endregion
    }
}
