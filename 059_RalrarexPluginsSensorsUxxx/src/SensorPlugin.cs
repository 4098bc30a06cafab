/*
 * Declares the plugin's identity and version for the host.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.PluginInterfaces.Sensor;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.Uxxx;

public class SensorPlugin : SensorPluginBase
{
    public SensorPlugin()
    {
        // Registers this assembly with Caliburn.Micro so the plugin's views can be located by
        // convention.
        AssemblySource.Instance.Add(System.Reflection.Assembly.GetAssembly(typeof(SensorPlugin)));
    }
    public override string PluginUniqueName => "Uxxx Plugin";
    public override string PluginDisplayName => "Uxxx Plugin";
    public override int PluginMajorVersion => 1;
    public override int PluginMinorVersion => 0;
}
