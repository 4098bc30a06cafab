using Autofac;
using Ralrarex.Common.App;
using Ralrarex.Common.Sdl.Import.Loader;
using Ralrarex.Plugins.Sensors.HOGxxx.Connection;

namespace Ralrarex.Plugins.Sensors.HOGxxx
{
    /// <summary>
    /// Autofac module of the HOGxxx plugin: its type provider,
    /// texts, help tips, pages, documents and groups, the device factory that finds the encoder on
    /// its USB serial port and the provider of its SDL profile.
    /// </summary>
    public class Installer : SensorPluginInstaller
    {
        protected override void Load(ContainerBuilder builder)
        {
            RegisterSensorCommons(builder);
            RegisterDeviceModelTypeProvider<HOGxxxDeviceModelTypeProvider>(builder);
            RegisterPluginTexts<HOGxxxPluginTexts>(builder);
            RegisterHelpTipStorage(builder);
            builder.RegisterType<DeviceFactory>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<ProfileProvider>().As<ISdlProfileProvider>().SingleInstance();
        }
    }
}
