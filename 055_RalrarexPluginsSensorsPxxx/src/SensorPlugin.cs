/*
 * Declares the Pxxx sensor plugin's name and version 1.0, and registers its assembly with
 * Caliburn.Micro's AssemblySource when it is constructed.
 */
using Ralrarex.Common.PluginInterfaces.Sensor;
using Caliburn.Micro;
using System.Reflection;

namespace Ralrarex.Plugins.Sensors.Pxxx
{
    public class SensorPlugin : SensorPluginBase
    {
        /// <summary>
        /// The unique name and the display name use the same string.
        /// </summary>
        public override string PluginUniqueName => "Pxxx Plugin";

        public override string PluginDisplayName => "Pxxx Plugin";

        public override int PluginMajorVersion => 1;

        public override int PluginMinorVersion => 0;

        public SensorPlugin()
        {
            //Adds the assembly to caliburn for searching for view types.
            AssemblySource.Instance.Add(Assembly.GetAssembly(typeof(SensorPlugin)));
        }
    }
}
