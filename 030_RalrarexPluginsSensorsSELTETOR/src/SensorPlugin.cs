/*
 * Plugin entry reporting its name and version 1.0; its constructor adds this assembly to
 * Caliburn.Micro's AssemblySource so views here can be located.
 */
using System.Reflection;
using Ralrarex.Common.PluginInterfaces.Sensor;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.SELTETOR;

public class SensorPlugin : SensorPluginBase
{
    public SensorPlugin()
    {
        AssemblySource.Instance.Add(Assembly.GetAssembly(typeof(SensorPlugin)));
    }

    public override string PluginUniqueName => "SELTETOR Plugin";
    public override string PluginDisplayName => "SELTETOR Plugin";
    public override int PluginMajorVersion => 1;
    public override int PluginMinorVersion => 0;
}
