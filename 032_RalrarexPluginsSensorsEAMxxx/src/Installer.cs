/*
 * Registers the EAMxxx sensor plugin's services and group view models in an Autofac container
 * builder. Load first calls inherited helpers for the shared sensor services, the plugin itself,
 * its device model type provider, two text sets and help tip storage. It then registers each group
 * content view model as IGroupContentViewModel, tied to the documents it belongs to either by
 * associated conditions or by a lambda that checks both the document and the device model. Each
 * group is also given a sortingIndex. The 580RS model gets the safety error, alarm and warning
 * groups, and every other model gets the standard ones.
 */
using Autofac;
using Ralrarex.Common.App;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.Utils;
using Ralrarex.Common.Utils.Associate;
using Ralrarex.Plugins.Sensors.EAMxxx.Docs;
using Ralrarex.Plugins.Sensors.EAMxxx.Docs.SafetyConfiguration.SubDocs.Switch.SubDocs;
using Ralrarex.Plugins.Sensors.EAMxxx.Help;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.CanSafety;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Measurement;
using Ralrarex.Visuals.UserControls.CanOpen;

namespace Ralrarex.Plugins.Sensors.EAMxxx
{
    public class Installer : SensorPluginInstaller
    {
        protected override void Load(ContainerBuilder builder)
        {
            RegisterSensorCommons(builder);
            RegisterSensorPlugin<SensorPlugin>(builder);

            RegisterDeviceModelTypeProvider<EaMxxxDeviceModelTypeProvider>(builder);
            // Two text sets are registered, one plugin-specific and one for safety encoders, so
            // both are available alongside each other.
            RegisterPluginTexts<EAMxxxPluginTexts>(builder);
            RegisterPluginTexts<SafetyEncoderPluginTexts>(builder);
            RegisterHelpTipStorage(builder);

            // Device info is attached to the diagnosis and safety diagnosis documents and gets
            // sortingIndex 0.
            builder.RegisterType<DeviceInfoViewModel>()
                .As<IGroupContentViewModel>()
                .WithAssociatedConditions(Associate.WithDocs<Docs.DiagnosisDocViewModelBase<IEAMxxxDeviceModelBase>,
                    Docs.SafetyDiagnosisDocViewModel>())
                .WithParameter("sortingIndex", 0);

            // The NMT group appears on six document types: monitoring, both diagnosis documents
            // and the three safety position, speed and acceleration sub documents.
            builder.RegisterType<DeviceNmtViewModel>()
                .As<IGroupContentViewModel>()
                .WithAssociatedConditions(
                    Associate.WithDocs(typeof(Docs.MonitoringDocViewModel),
                        typeof(Docs.DiagnosisDocViewModelBase<IEAMxxxDeviceModelBase>),
                        typeof(Docs.SafetyDiagnosisDocViewModel),
                        typeof(Docs.SafetyConfiguration.SubDocs.Switch.SubDocs.SafetyPositionDocViewModel),
                        typeof(Docs.SafetyConfiguration.SubDocs.Switch.SubDocs.SafetySpeedDocViewModel),
                        typeof(Docs.SafetyConfiguration.SubDocs.Switch.SubDocs.SafetyAccelerationDocViewModel)))
                .WithParameter("sortingIndex", 1);

            builder.RegisterType<DeviceStoreAndRestoreViewModel>()
                .As<IGroupContentViewModel>()
                .WithAssociatedConditions(Associate.WithDoc<Docs.ParametrizationDocViewModel>())
                .WithParameter("sortingIndex", 3);

            // Validation is offered only on the three safety switch sub documents, and it passes
            // the safety configuration help id along with sortingIndex 4.
            builder.RegisterType<ConfigurationValidationGroupViewModel>()
                .As<IGroupContentViewModel>()
                .WithAssociatedConditions(Associate
                    .WithDocs<
                        Docs.SafetyConfiguration
                            .SubDocs.Switch.SubDocs.
                        SafetyPositionDocViewModel, 
                        Docs.SafetyConfiguration
                            .SubDocs.Switch.SubDocs.
                        SafetySpeedDocViewModel,
                        Docs.SafetyConfiguration
                            .SubDocs.Switch.SubDocs.
                        SafetyAccelerationDocViewModel>())
                .WithParameter("helpId", HelpIds.SafetyConfiguration)
                .WithParameter("sortingIndex", 4);


            // The standard error register is wrapped in WhenNotDeviceModel, so a 580RS device
            // never gets it. The 580RS counterpart registered below uses the same sortingIndex 2,
            // so whichever of the two applies takes that slot.
            builder.RegisterType<ErrorRegisterGroupViewModel>()
                .As<IGroupContentViewModel>()
                .WithAssociatedConditions(Associate
                        .WhenNotDeviceModel<EAMxxxDeviceModel580RS>(Associate
                            .WithDoc<DeviceDocBaseViewModel<IEAMxxxDeviceModelBase>>())
                )
                .WithParameter("sortingIndex", 2);

            // The lambda ignores item and matches only when the document is the device document
            // for IEAMxxxDeviceModelBase and the model is not a 580RS. For example, a 580RS device
            // on that document yields false here and true in the safety alarms registration below.
            builder.RegisterType<EncoderAlarmsGroupViewModel>()
                .As<IGroupContentViewModel>()
                .WithParameter("deviceModelDependentIsAssociatedCondition",
                    new DeviceModelDependentIsAssociatedCondition(
                        (item, doc, deviceModel) => doc is DeviceDocBaseViewModel<IEAMxxxDeviceModelBase> && deviceModel is not EAMxxxDeviceModel580RS))
                .WithParameter("sortingIndex", 3);

            // The condition is the same as for alarms, with sortingIndex 4 so that warnings follow
            // the alarms group.
            builder.RegisterType<EncoderWarningsGroupViewModel>()
                .As<IGroupContentViewModel>()
                .WithParameter("deviceModelDependentIsAssociatedCondition",
                    new DeviceModelDependentIsAssociatedCondition(
                        (item, doc, deviceModel) => doc is DeviceDocBaseViewModel<IEAMxxxDeviceModelBase> && deviceModel is not EAMxxxDeviceModel580RS))
                .WithParameter("sortingIndex", 4);

            // SingleInstance makes every resolution within the container share one distributor
            // object.
            builder.RegisterType<SafetyConfigurationEventDistributor>()
                .As<ISafetyConfigurationEventDistributor>()
                .SingleInstance();
            
            
            // This is the 580RS-only counterpart of the error register group. Its condition is the
            // inverse of the model check used for the standard groups.
            builder.RegisterType<SafetyErrorRegisterGroupViewModel>()
                .As<IGroupContentViewModel>()
                .WithParameter("deviceModelDependentIsAssociatedCondition",
                    new DeviceModelDependentIsAssociatedCondition(
                        (item, doc, deviceModel) => doc is DeviceDocBaseViewModel<IEAMxxxDeviceModelBase> && deviceModel is EAMxxxDeviceModel580RS))
                .WithParameter("sortingIndex", 2);
            // This is the 580RS-only alarms group, using sortingIndex 3 like its standard
            // counterpart.
            builder.RegisterType<SafeyEncoderAlarmsGroupViewModel>()
                .As<IGroupContentViewModel>()
                .WithParameter("deviceModelDependentIsAssociatedCondition",
                    new DeviceModelDependentIsAssociatedCondition(
                        (item, doc, deviceModel) => doc is DeviceDocBaseViewModel<IEAMxxxDeviceModelBase> && deviceModel is EAMxxxDeviceModel580RS))
                .WithParameter("sortingIndex", 3);
            // This is the 580RS-only warnings group, using sortingIndex 4 like its standard
            // counterpart.
            builder.RegisterType<SafetyEncoderWarningsGroupViewModel>()
                .As<IGroupContentViewModel>()
                .WithParameter("deviceModelDependentIsAssociatedCondition",
                    new DeviceModelDependentIsAssociatedCondition(
                        (item, doc, deviceModel) => doc is DeviceDocBaseViewModel<IEAMxxxDeviceModelBase> && deviceModel is EAMxxxDeviceModel580RS))
                .WithParameter("sortingIndex", 4);
        }
    }
}
