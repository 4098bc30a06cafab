/*
 * Names the plugin, reports version 1.0 and registers its own assembly with Caliburn.Micro on
 * construction.
 */
using System.Reflection;
using Ralrarex.Common.PluginInterfaces.Sensor;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.AxMulti;

public class SensorPlugin : SensorPluginBase
{
    public override string PluginUniqueName => "Ax Multi Plugin";
    public override string PluginDisplayName => "Ax Multi Plugin";
    public override int PluginMajorVersion => 1;
    public override int PluginMinorVersion => 0;

    public SensorPlugin()
    {
        // Lets Caliburn.Micro locate views and view models declared in this assembly.
        AssemblySource.Instance.Add(Assembly.GetAssembly(typeof(SensorPlugin)));
    }
}
