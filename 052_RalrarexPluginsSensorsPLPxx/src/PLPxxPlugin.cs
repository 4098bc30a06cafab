/*
 * Registers the plugin with a fixed name and version 1.0, plus a texts class bound to the PLPxx
 * device model base.
 */
using System.Reflection;
using Autofac;
using Ralrarex.Common.PluginInterfaces.Sensor;
using Ralrarex.Common.PluginInterfaces.Texts;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.PLPxx;

public class PLPxxPluginTexts : PluginTextsBase<PLPxxDeviceModelBase>
{
}

public class SensorPlugin : SensorPluginBase
{
    public SensorPlugin()
    {
        // Adds this assembly to Caliburn.Micro's AssemblySource so that views in it can be found
        // by convention.
        AssemblySource.Instance.Add(Assembly.GetAssembly(typeof(SensorPlugin)));
    }

    public override string PluginUniqueName => "PLPxx Family Plugin";

    public override string PluginDisplayName => "PLPxx Family Plugin";

    public override int PluginMajorVersion => 1;

    public override int PluginMinorVersion => 0;
}
