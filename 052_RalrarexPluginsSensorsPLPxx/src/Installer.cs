/*
 * Registers the PLPxx sensor plugin with an Autofac container: common sensor services, the plugin
 * itself, its device model type provider, texts, help tip storage and a parameter setup group.
 */
using Autofac;
using Ralrarex.Common.App;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SaveAndRestoreParameters;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Plugins.Sensors.PLPxx.Docs.Parametrization.SubDocs;

namespace Ralrarex.Plugins.Sensors.PLPxx
{
    public class Installer : SensorPluginInstaller
    {
        protected override void Load(ContainerBuilder builder)
        {
            RegisterSensorCommons(builder);

            RegisterSensorPlugin<SensorPlugin>(builder);

            RegisterDeviceModelTypeProvider<PlPxxDeviceModelTypeProvider>(builder);
            RegisterPluginTexts<PLPxxPluginTexts>(builder);

            RegisterHelpTipStorage(builder);

            // Resolved as IGroupContentViewModel; Autofac matches the two named values to
            // constructor parameters of the same names.
            builder.RegisterType<ParameterSetupGroupViewModel>()
                .As<IGroupContentViewModel>()
                .WithParameter("associatedDocTypes", new[] { typeof(SaveAndRestoreParametersDocViewModel) })
                .WithParameter("sortingIndex", 50);
        }
    }
}
