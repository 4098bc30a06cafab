/*
 * Declares the PTxx sensor plugin's name and version 1.0. On construction it adds its own assembly
 * to Caliburn.Micro's assembly source, so views and view models defined here can be found.
 */
using System.Reflection;
using Caliburn.Micro;
using Ralrarex.Common.PluginInterfaces.Sensor;

namespace Ralrarex.Plugins.Sensors.PTxx;

public class SensorPlugin : SensorPluginBase
{
    public SensorPlugin()
    {
        AssemblySource.Instance.Add(Assembly.GetAssembly(typeof(SensorPlugin)));
    }

    public override string PluginUniqueName => "PTxx Plugin";
    public override string PluginDisplayName => "PTxx Plugin";
    public override int PluginMajorVersion => 1;
    public override int PluginMinorVersion => 0;
}
