/*
 * Identifies the GCAxx sensor plugin by name and version 1.0, and on construction adds its own
 * assembly to Caliburn.Micro's assembly source.
 */
using Ralrarex.Common.PluginInterfaces.Sensor;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Inclinometer;
using Ralrarex.Common.Utils;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.GCAxx;

public class SensorPlugin : SensorPluginBase
{
    public SensorPlugin()
    {
        // Caliburn.Micro searches the assemblies in AssemblySource when locating views for view
        // models, so this makes the plugin's views findable.
        AssemblySource.Instance.Add(System.Reflection.Assembly.GetAssembly(typeof(SensorPlugin)));
    }

    /// <summary>
    /// The unique name and the display name are the same string.
    /// </summary>
    public override string PluginUniqueName => "GCAxx Plugin";
    public override string PluginDisplayName => "GCAxx Plugin";

    public override int PluginMajorVersion => 1;

    public override int PluginMinorVersion => 0;
}
