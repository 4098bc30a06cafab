/*
 * Autofac module that wires the Flex temperature plugin into the host container. It registers the
 * shared sensor services and the plugin, one device-model type provider for each family (Slim and
 * ConfigBus), and the text sets for both. It also registers the device and USB-connection
 * factories and the per-model device services, then attaches group view models to the doc types
 * they belong in.
 */
using Autofac;
using Ralrarex.Common.App;
using Ralrarex.Plugins.Sensors.Flex.Temperature.Connection;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Docs;
using Ralrarex.Plugins.Sensors.Flex.Temperature.Slim;
using Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Flex;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature
{
    public class Installer : SensorPluginInstaller
    {
        /// <inheritdoc />
        protected override void Load(ContainerBuilder builder)
        {
            RegisterSensorCommons(builder);
            RegisterSensorPlugin<SensorPlugin>(builder);

            //device model providers
            RegisterDeviceModelTypeProvider<FlexTemperatureSlimDeviceModelTypeProvider>(builder);
            RegisterDeviceModelTypeProvider<FlexTemperatureConfigBusDeviceModelTypeProvider>(builder);


            RegisterPluginTexts<FlexPluginTexts>(builder);
            RegisterPluginTexts<FlexConfigBusPluginTexts>(builder);

            // SingleInstance makes Autofac hand every consumer of the factory interface the same
            // object for the container's lifetime.
            builder.RegisterType<DeviceFactory>().As<Common.Devices.IDeviceFactory>().SingleInstance();
            builder.RegisterType<FlexDirectUsbMasterFactory>().As<Common.Devices.IConnectedDeviceFactory>().SingleInstance();

            // The device services the models attach, one per model.
            builder.RegisterType<DeviceMeasurementService>().AsSelf();
            builder.RegisterType<Slim.DeviceModels.Parameters.FlexTop2203.DeviceTemperatureTableService>().AsSelf();
            builder.RegisterType<ConfigBus.Utils.FlexTopSensorTypeConfigurationService>().AsSelf();


            // The "associatedDocTypes" argument lists the doc view models the coefficient group
            // may appear in: parametrization and monitoring.
            RegisterGroupContentViewModelFor<CoefficientGroupViewModel>(builder, "associatedDocTypes",
                new[] { typeof(ParametrizationDocViewModel), typeof(MonitoringDocViewModel) });

            // The info group is closed over the ConfigBus device model and is offered only in the
            // parametrization doc.
            RegisterGroupContentViewModelFor<FlexInfoGroupViewModel<FlexTopConfigBusDeviceModel>>(builder, "associatedDocTypes",
                new[] { typeof(ParametrizationDocViewModel) });
        }
    }
}
