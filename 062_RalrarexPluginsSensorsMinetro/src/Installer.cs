/*
 * Registers the Minetro sensor plugin's services with the Autofac container builder: shared sensor
 * services, the plugin itself, the device model type provider, plugin texts and help tip storage.
 * It also registers the group view models, each tied to the document view model types it belongs
 * to.
 */
using System;

using Autofac;
using Ralrarex.Plugins.Sensors.Minetro.Docs;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Common.App;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SaveAndRestoreParameters;

namespace Ralrarex.Plugins.Sensors.Minetro
{
    public class Installer : SensorPluginInstaller
    {
        protected override void Load(Autofac.ContainerBuilder builder)
        {
            base.RegisterSensorCommons(builder);
            base.RegisterSensorPlugin<SensorPlugin>(builder);
            base.RegisterDeviceModelTypeProvider<MinetroDeviceModelTypeProvider>(builder);
            base.RegisterPluginTexts<MinetroPluginTexts>(builder);
            base.RegisterHelpTipStorage(builder);

            // The type array names the document view models this group goes with: parameter setup
            // belongs to parametrization documents, and the states group belongs to the generic
            // device document for Minetro models.
            base.RegisterGroupContentViewModelFor<ParameterSetupGroupViewModel>(builder, "associatedDocTypes", new Type[] { typeof(ParametrizationDocViewModel) });
            base.RegisterGroupContentViewModelFor<StatesGroupViewModel>(builder, "associatedDocTypes", new Type[] { typeof(DeviceDocBaseViewModel<MinetroDeviceModelBase>) });
            base.RegisterGroupContentViewModelWithDocDependency<ConditionDataGroupViewModel, DeviceDocBaseViewModel<MinetroDeviceModelBase>>(builder);

            // Registered on the builder directly rather than through a base helper. Autofac
            // matches each WithParameter by constructor parameter name, so this group gets two
            // document types, parametrization and monitoring, and a sortingIndex of 2.
            builder.RegisterType<LocalUserInterfaceGroupViewModel>().As<IGroupContentViewModel>()
                .WithParameter("associatedDocTypes", new Type[] { typeof(ParametrizationDocViewModel), typeof(MonitoringDocViewModel) })
                .WithParameter("sortingIndex", 2);

        }
    }
}
