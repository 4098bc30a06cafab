/*
 * Gives the plugin its name and its 1.0 version. When the plugin is constructed, it adds its own
 * assembly to Caliburn.Micro's AssemblySource so the framework can find the views and view models
 * defined here.
 */
using Ralrarex.Common.App;
using Ralrarex.Common.Flex.Devices.Cpx;
using Ralrarex.Common.Flex.Devices.FlexCom;
using Ralrarex.Common.Flex.Devices.ModBus;
using Ralrarex.Common.PluginInterfaces.Sensor;
using Ralrarex.Plugins.Sensors.Flex.Pressure.CPX;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH;
using Caliburn.Micro;
using System.Reflection;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure
{
    public class SensorPlugin : SensorPluginBase
    {
        public SensorPlugin()
        {
            // Without this, Caliburn.Micro's convention-based view lookup would not search this
            // plugin's assembly.
            AssemblySource.Instance.Add(Assembly.GetAssembly(typeof(SensorPlugin)));
        }

        #region SensorPlugin

        /// <summary>
        /// The interpolated string has no placeholders, so the unique name is the same text as the
        /// display name.
        /// </summary>
        public override string PluginUniqueName => $"Flex Pressure Plugin";
        public override string PluginDisplayName => "Flex Pressure Plugin";
        public override int PluginMajorVersion => 1;
        public override int PluginMinorVersion => 0;

        #endregion SensorPlugin
    }
}
