/*
 * Registers the OTxxx sensor plugin's services and its group view models in an Autofac container.
 * Load first calls the base installer's helpers for common services, texts and help tips, then
 * registers each group view model as IGroupContentViewModel together with the doc view model types
 * it belongs to. Some registrations also pass a sorting index, a help-id set or a switching-signal
 * channel. Autofac keeps every registration made for the same service, so resolving a collection
 * of IGroupContentViewModel yields one instance per registration.
 */
using Autofac;
using Autofac.Core;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.Mdc;
using Ralrarex.Common.SensorPlugin.SscConfiguration;
using Ralrarex.Plugins.Sensors.OTxxx.Docs.Bases;
using Ralrarex.Plugins.Sensors.OTxxx.Docs.Bases.InputOutput;
using Ralrarex.Plugins.Sensors.OTxxx.Docs.Monitoring.SubDocs.SwitchingSignalChannels.SubDocs;
using Ralrarex.Plugins.Sensors.OTxxx.Docs.Parametrization.SubDocs;
using Ralrarex.Plugins.Sensors.OTxxx.Docs.Parametrization.SubDocs.SwitchingSignalChannels.SubDocs;
using Ralrarex.Plugins.Sensors.OTxxx.Help;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Measurement;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SaveAndRestoreParameters;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels;

namespace Ralrarex.Plugins.Sensors.OTxxx
{
    public class Installer : Common.App.SensorPluginInstaller
    {
        /// <summary>
        /// Built once per type load; the same object is handed to every MdcGroupViewModel resolved
        /// from the registration below.
        /// </summary>
        private static readonly MdcHelpIdSet MdcHelpIdSet = new MdcHelpIdSet
        {
            MdcSource = HelpIds.SourceSelection
        };

        /// <summary>
        /// One instance shared by all three SSC configuration registrations, so every channel
        /// points to the same switch-mode help id.
        /// </summary>
        private static readonly SscHelpIdSet SscHelpSet = new SscHelpIdSet
        {
            SwitchModes = HelpIds.SwitchModes
        };

        /// <summary>
        /// Autofac calls this when the module is registered. Constructor arguments given through
        /// WithParameter are matched by parameter name, so each string here must equal a
        /// constructor parameter name of the target view model.
        /// </summary>
        protected override void Load(ContainerBuilder builder)
        {
            RegisterSensorCommons(builder);
            RegisterSensorPlugin<SensorPlugin>(builder);
            RegisterDeviceModelTypeProvider<OTxxxDeviceModelTypeProvider>(builder);
            RegisterPluginTexts<OTxxxPluginTexts>(builder);
            RegisterHelpTipStorage(builder);

            // Groups are linked to docs by view model type, so a group appears only for docs of
            // the listed types or, depending on how the consumer matches, their subtypes.
            RegisterGroupContentViewModelFor<ParameterSetupGroupViewModel>(builder, "associatedDocTypes", new[] { typeof(SaveAndRestoreParametersDocViewModel) });

            RegisterGroupContentViewModelFor<MeasurementGroupViewModel>(builder, "associatedDocTypes", new[] { typeof(DeviceDocBaseViewModel<OTxxxDeviceModelBase>) });
            RegisterGroupContentViewModelFor<StatesGroupViewModel>(builder, "associatedDocTypes", new[] { typeof(DeviceDocBaseViewModel<OTxxxDeviceModelBase>) });
            // Unlike its neighbours, this ties the group to the device doc through the second type
            // argument instead of a named associatedDocTypes array.
            RegisterGroupContentViewModelWithDocDependency<ConditionDataGroupViewModel, DeviceDocBaseViewModel<OTxxxDeviceModelBase>>(builder);
            RegisterGroupContentViewModelFor<ProcessDataOutGroupViewModel>(builder, "associatedDocTypes", new[] { typeof(DeviceDocBaseViewModel<OTxxxDeviceModelBase>) });
            RegisterGroupContentViewModelFor<SwitchCountsGroupViewModel>(builder, "associatedDocTypes", new[] { typeof(DeviceDocBaseViewModel<OTxxxDeviceModelBase>) });

            // Power supply and device temperature groups belong to the plugin's own CmDocViewModel
            // rather than the generic device doc.
            RegisterGroupContentViewModelFor<PowerSupplyGroupViewModel>(builder, "associatedDocTypes", new[] { typeof(Docs.CmDocViewModel) });
            RegisterGroupContentViewModelFor<DeviceTemperatureGroupViewModel>(builder, "associatedDocTypes", new[] { typeof(Docs.CmDocViewModel) });
            RegisterGroupContentViewModelFor<LocalUserInterfaceGroupViewModel>(builder, "associatedDocTypes", new[] { typeof(LocalUserInterfaceDocViewModelBase) });

            // Registered directly so that the MDC help-id set and sorting index can be supplied
            // alongside the associated doc types.
            builder.RegisterType<MdcGroupViewModel>()
                .WithParameter("sortingIndex", 0)
                .WithParameter("mdcHelpIdSet", MdcHelpIdSet)
                .WithParameter("associatedDocTypes", new[] { typeof(DataAcquisitionDocViewModelBase) })
                .As<IGroupContentViewModel>();

            // Quality and uncertainty groups share QualityDocViewModelBase and both use sorting
            // index 0.
            builder.RegisterType<QualityGroupViewModel>()
                .WithParameter("sortingIndex", 0)
                .WithParameter("associatedDocTypes", new[] { typeof(QualityDocViewModelBase) })
                .As<IGroupContentViewModel>();

            builder.RegisterType<UncertaintyGroupViewModel>()
                .WithParameter("sortingIndex", 0)
                .WithParameter("associatedDocTypes", new[] { typeof(QualityDocViewModelBase) })
                .As<IGroupContentViewModel>();

            // The same view model type is registered three times; only the sscType value and the
            // doc types differ, giving one independent group per channel (Ssc1, Ssc2, Ssc4), each
            // shown on both its monitoring and parametrization doc.
            builder.RegisterType<SscConfigurationGroupViewModel>()
                .WithParameter("sscType", SscType.Ssc1)
                .WithParameter("associatedDocTypes", new[] {
                    typeof(Ssc1MonitoringDocViewModel),
                    typeof(Ssc1ParametrizationDocViewModel)
                })
                .WithParameter("sscHelpIdSet", SscHelpSet)
                .As<IGroupContentViewModel>();

            builder.RegisterType<SscConfigurationGroupViewModel>()
                .WithParameter("sscType", SscType.Ssc2)
                .WithParameter("associatedDocTypes", new[] {
                    typeof(Ssc2MonitoringDocViewModel),
                    typeof(Ssc2ParametrizationDocViewModel)
                })
                .WithParameter("sscHelpIdSet", SscHelpSet)
                .As<IGroupContentViewModel>();

            builder.RegisterType<SscConfigurationGroupViewModel>()
                .WithParameter("sscType", SscType.Ssc4)
                .WithParameter("associatedDocTypes", new[] {
                    typeof(Ssc4MonitoringDocViewModel),
                    typeof(Ssc4ParametrizationDocViewModel)
                })
                .WithParameter("sscHelpIdSet", SscHelpSet)
                .As<IGroupContentViewModel>();

            // Sorting indices 1 and 2 order the two digital output groups.
            builder.RegisterType<DigitalOutput1GroupViewModel>()
                .WithParameter("sortingIndex", 1)
                .WithParameter("associatedDocTypes", new[] {
                typeof(InputOutput1DocViewModelBase)
                })
                .As<IGroupContentViewModel>();

            builder.RegisterType<DigitalOutput2GroupViewModel>()
                .WithParameter("sortingIndex", 2)
                .WithParameter("associatedDocTypes", new[] {
                    typeof(InputOutput2DocViewModelBase)
                })
                .As<IGroupContentViewModel>();
        }
    }
}
