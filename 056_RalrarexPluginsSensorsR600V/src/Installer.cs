/*
 * Registers the R600V plugin's parts with an Autofac container: the shared sensor parts, the
 * plugin, the firmware-to-model type lookup, the texts, an FFT service and the error-register
 * group view model with its doc dependency.
 */
using Autofac;
using Ralrarex.Common.App;
using Ralrarex.Common.PluginInterfaces.Texts;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.R600V.DeviceModels;
using Ralrarex.Plugins.Sensors.R600V.DeviceModels.Bases;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates;

namespace Ralrarex.Plugins.Sensors.R600V
{
    public class Installer : SensorPluginInstaller
    {
        protected override void Load(ContainerBuilder builder)
        {
            RegisterSensorCommons(builder);
            RegisterSensorPlugin<SensorPlugin>(builder);
            RegisterDeviceModelTypeProvider<R600VDeviceModelTypeProvider>(builder);
            RegisterPluginTexts<R600VPluginTexts>(builder);
            // No lifetime is set, so Autofac builds a new DeviceFftService for each resolve of
            // IDeviceFftService.
            builder.RegisterType<DeviceFftService>().As<IDeviceFftService>();

            RegisterGroupContentViewModelWithDocDependency<ErrorRegisterGroupViewModel, DeviceDocBaseViewModel<R600VDeviceModelBase>>(builder);
        }
    }
}
