/*
 * Registers the GCAxx plugin's services with the Autofac container. These are the common sensor
 * services, the plugin class, the device model type provider, the texts, and the group view
 * models. Each group view model is tied to the monitoring, parametrization or diagnosis docs by
 * associated conditions and given a sortingIndex constructor parameter.
 */
using Autofac;
using Ralrarex.Common.App;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Inclinometer;
using Ralrarex.Common.Utils;
using Ralrarex.Common.Utils.Associate;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Slope;
using Ralrarex.Visuals.UserControls.CanOpen;

namespace Ralrarex.Plugins.Sensors.GCAxx
{
    public class Installer : SensorPluginInstaller
    {
        #region Protected Methods

        protected override void Load(ContainerBuilder builder)
        {
            RegisterSensorCommons(builder);
            RegisterSensorPlugin<SensorPlugin>(builder);

            RegisterDeviceModelTypeProvider<GCAxxDeviceModelTypeProvider>(builder);
            RegisterPluginTexts<GCAxxPluginTexts>(builder);

            // The error register group is registered through a helper that links it to the doc
            // base view model for GCAxx device models.
            RegisterGroupContentViewModelWithDocDependency<ErrorRegisterGroupViewModel, DeviceDocBaseViewModel<GCAxxDeviceModelBase>>(builder);

            // Device info takes sortingIndex 0 in all three docs, and NMT below takes 1.
            builder.RegisterType<DeviceInfoViewModel>()
                .As<IGroupContentViewModel>()
                .WithAssociatedConditions(Associate.WithDocs<Docs.MonitoringDocViewModel, Docs.ParametrizationDocViewModel, Docs.DiagnosisDocViewModel>())
                .WithParameter("sortingIndex", 0);

            builder.RegisterType<DeviceNmtViewModel>()
                .As<IGroupContentViewModel>()
                .WithAssociatedConditions(Associate.WithDocs<Docs.MonitoringDocViewModel, Docs.DiagnosisDocViewModel, Docs.ParametrizationDocViewModel>())
                .WithParameter("sortingIndex", 1);

            // Nested conditions tie the slope group to the SlopeLongitudinal16 operating
            // parameter, to GCAxx device models and to the monitoring and parametrization docs.
            // Its sortingIndex jumps from 1 to 3, and it is also passed addResolutionParameter set
            // to true.
            builder.RegisterType<SlopeLongitudinalGroupViewModel>()
                .As<IGroupContentViewModel>()
                .WithAssociatedConditions(Associate.WithParameter<SlopeLongitudinal16OperatingParameterParameter>(Associate.WhenDeviceModel<GCAxxDeviceModelBase>(Associate.WithDocs<Docs.MonitoringDocViewModel, Docs.ParametrizationDocViewModel>())))
                .WithParameter("sortingIndex", 3)
                .WithParameter("addResolutionParameter", true);
        
            // Store and restore is tied to the parametrization doc alone.
            builder.RegisterType<DeviceStoreAndRestoreViewModel>()
                .As<IGroupContentViewModel>()
                .WithAssociatedConditions(Associate.WithDoc<Docs.ParametrizationDocViewModel>())
                .WithParameter("sortingIndex", 4);
        }

        #endregion
    }
}
