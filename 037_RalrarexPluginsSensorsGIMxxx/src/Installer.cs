/*
 * Registers the GIMxxx plugin with the Autofac container. It registers common sensor services, the
 * plugin class, the device model type provider, the plugin texts and a single CANopen device
 * discriminator. It then registers several group content view models as IGroupContentViewModel,
 * each with association conditions that tie it to particular document types, and each with a
 * sortingIndex constructor argument. The two slope groups nest three conditions: an operating
 * parameter type, the GIMxxx device model base, and the monitoring or parametrization documents.
 */
using Autofac;
using Ralrarex.Common.App;
using Ralrarex.Common.Devices.CanOpen;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.Sensor;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Inclinometer;
using Ralrarex.Common.Utils;
using Ralrarex.Common.Utils.Associate;
using Ralrarex.Plugins.Sensors.GIMxxx.Docs;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Slope;
using Ralrarex.Visuals.UserControls.CanOpen;

namespace Ralrarex.Plugins.Sensors.GIMxxx
{
    public class Installer : SensorPluginInstaller
    {
        protected override void Load(ContainerBuilder builder)
        {
            RegisterSensorCommons(builder);
            RegisterSensorPlugin<SensorPlugin>(builder);
          
            RegisterDeviceModelTypeProvider<GiMxxxDeviceModelTypeProvider>(builder);
            RegisterPluginTexts<GIMxxxPluginTexts>(builder);
            // SingleInstance makes Autofac hand out one shared discriminator for every resolution.
            builder.RegisterType<GIMxxxDeviceDiscriminator>().As<ICanOpenDeviceDiscriminator>().SingleInstance();

           // The error register group is tied to every GIMxxx device document through the generic
           // base, unlike the registrations below, which list specific documents.
           RegisterGroupContentViewModelWithDocDependency<ErrorRegisterGroupViewModel, DeviceDocBaseViewModel<GIMxxxDeviceModelBase>>(builder);
           // WithParameter supplies sortingIndex by name to the matching constructor parameter of
           // each registered view model.
           builder.RegisterType<DeviceInfoViewModel>().As<IGroupContentViewModel>()
                .WithAssociatedConditions(Associate.WithDocs<MonitoringDocViewModel, ParametrizationDocViewModel, DiagnosisDocViewModel>())
               .WithParameter("sortingIndex", 0);
               builder.RegisterType<DeviceNmtViewModel>().As<IGroupContentViewModel>()
               .WithAssociatedConditions(Associate.WithDocs<MonitoringDocViewModel, DiagnosisDocViewModel, ParametrizationDocViewModel>())
               .WithParameter("sortingIndex", 1);
              builder.RegisterType<SlopeLongitudinalGroupViewModel>().As<IGroupContentViewModel>()
             .WithAssociatedConditions(Associate.WithParameter<SlopeLongitudinal16OperatingParameterParameter>(Associate.WhenDeviceModel<GIMxxxDeviceModelBase>(Associate.WithDocs<MonitoringDocViewModel, ParametrizationDocViewModel>())))
             .WithParameter("sortingIndex", 2);
             builder.RegisterType<SlopeLateralGroupViewModel>().As<IGroupContentViewModel>()
            .WithAssociatedConditions(Associate.WithParameter<SlopeLateral16OperatingParameterParameter>(Associate.WhenDeviceModel<GIMxxxDeviceModelBase>(Associate.WithDocs<MonitoringDocViewModel, ParametrizationDocViewModel>())))
            .WithParameter("sortingIndex", 3);
            // Store and restore is associated only with the parametrization document, and its
            // index of 10 leaves a gap after the slope groups' indexes of 2 and 3.
            builder.RegisterType<DeviceStoreAndRestoreViewModel>().As<IGroupContentViewModel>()
             .WithAssociatedConditions(Associate.WithDoc<ParametrizationDocViewModel>())
             .WithParameter("sortingIndex", 10);
        }
    }
}
