/*
 * Sets up dependency injection for the Uxxx sensor plugin by adding registrations to an Autofac
 * ContainerBuilder. It first registers shared sensor services, the plugin itself, its device model
 * type provider, texts and help tip storage. It then registers many group content view models as
 * IGroupContentViewModel, each paired with the document view model type or types it belongs to.
 * Some registrations also pass a sorting index or a help id set as named constructor arguments.
 */
using Autofac;

using Ralrarex.Common.App;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.Mdc;
using Ralrarex.Common.SensorPlugin.SscConfiguration;
using Ralrarex.Plugins.Sensors.Uxxx.Docs;
using Ralrarex.Plugins.Sensors.Uxxx.Docs.Bases;
using Ralrarex.Plugins.Sensors.Uxxx.Docs.Bases.InputOutput;
using Ralrarex.Plugins.Sensors.Uxxx.Docs.Bases.SwitchingSignalChannels;
using Ralrarex.Plugins.Sensors.Uxxx.Docs.Parametrization.SubDocs;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Measurement;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SaveAndRestoreParameters;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels;

namespace Ralrarex.Plugins.Sensors.Uxxx
{
    /// <summary>
    /// Everything it does happens in the Load override, and its only state is two static help id
    /// sets.
    /// </summary>
    public class Installer : SensorPluginInstaller
    {
        /// <summary>
        /// One shared instance that is passed to all three SSC configuration registrations below,
        /// so they all get the same switching-mode help id.
        /// </summary>
        private static readonly SscHelpIdSet SscHelpIdSet = new()
        {
            SwitchModes = "Uxxx.SwitchingModes",
        };

        /// <summary>
        /// Used only by the MDC group registration, which passes it as the "mdcHelpIdSet"
        /// constructor argument.
        /// </summary>
        private static readonly MdcHelpIdSet MdcHelpIdSet = new()
        {
            MdcSource = "Uxxx.MdcSource",
        };

        protected override void Load(ContainerBuilder builder)
        {
            RegisterSensorCommons(builder);
            RegisterSensorPlugin<SensorPlugin>(builder);

            RegisterDeviceModelTypeProvider<UxxxDeviceModelTypeProvider>(builder);

            RegisterPluginTexts<UxxxPluginTexts>(builder);

            RegisterHelpTipStorage(builder);

            // The string "associatedDocTypes" and the one-element Type array are passed to the
            // base helper, which receives the parameter name and its value separately.
            RegisterGroupContentViewModelFor<ParameterSetupGroupViewModel>(builder,
                "associatedDocTypes",
                new[] { typeof(SaveAndRestoreParametersDocViewModel) });

            RegisterGroupContentViewModelFor<OperationTimeGroupViewModel>(builder,
                "associatedDocTypes",
                new[] { typeof(CmDocViewModel) });

            // Measurement, states, process data out and switch counts groups, plus the condition
            // data dependency below, are all tied to the same
            // DeviceDocBaseViewModel<Bases.UxxxDeviceModelBase> type.
            RegisterGroupContentViewModelFor<MeasurementGroupViewModel>(builder,
                "associatedDocTypes",
                new[] { typeof(DeviceDocBaseViewModel<Bases.UxxxDeviceModelBase>) });

            RegisterGroupContentViewModelFor<StatesGroupViewModel>(builder,
                "associatedDocTypes",
                new[] { typeof(DeviceDocBaseViewModel<Bases.UxxxDeviceModelBase>) });

            // Unlike the calls around it, this helper takes the document view model as a second
            // generic type argument and no parameter-name string or Type array.
            RegisterGroupContentViewModelWithDocDependency<ConditionDataGroupViewModel, DeviceDocBaseViewModel<Bases.UxxxDeviceModelBase>>(builder);
            RegisterGroupContentViewModelFor<ProcessDataOutGroupViewModel>(builder,
                "associatedDocTypes",
                new[] { typeof(DeviceDocBaseViewModel<Bases.UxxxDeviceModelBase>) });
            RegisterGroupContentViewModelFor<SwitchCountsGroupViewModel>(builder,
                "associatedDocTypes",
                new[] { typeof(DeviceDocBaseViewModel<Bases.UxxxDeviceModelBase>) });

            RegisterGroupContentViewModelFor<PowerSupplyGroupViewModel>(builder,
                "associatedDocTypes",
                new[] { typeof(CmDocViewModel) });

            // Quality and MDC groups (below) share DataAcquisitionDocViewModelBase as their
            // associated document type.
            RegisterGroupContentViewModelFor<QualityGroupViewModel>(builder,
                "associatedDocTypes",
                new[] { typeof(DataAcquisitionDocViewModelBase) });

            RegisterGroupContentViewModelFor<DeviceTemperatureGroupViewModel>(builder,
                "associatedDocTypes",
                new[] { typeof(CmDocViewModel) });

            // SscConfigurationGroupViewModel is registered three times, for Ssc1, Ssc2 and Ssc4.
            // Autofac keeps each registration as a separate component, so resolving all
            // IGroupContentViewModel services gives one instance per SSC type. WithParameter
            // matches constructor parameters by name, so these strings must stay in step with the
            // constructor's parameter names.
            builder
                .RegisterType<SscConfigurationGroupViewModel>()
                .As<IGroupContentViewModel>()
                .WithParameter("sscType", SscType.Ssc1)
                .WithParameter("associatedDocTypes", new[] { typeof(Ssc1DocViewModelBase) })
                .WithParameter("sscHelpIdSet", SscHelpIdSet);

            builder
                .RegisterType<SscConfigurationGroupViewModel>()
                .As<IGroupContentViewModel>()
                .WithParameter("sscType", SscType.Ssc2)
                .WithParameter("associatedDocTypes", new[] { typeof(Ssc2DocViewModelBase) })
                .WithParameter("sscHelpIdSet", SscHelpIdSet);

            builder
                .RegisterType<SscConfigurationGroupViewModel>()
                .As<IGroupContentViewModel>()
                .WithParameter("sscType", SscType.Ssc4)
                .WithParameter("associatedDocTypes", new[] { typeof(Ssc4DocViewModelBase) })
                .WithParameter("sscHelpIdSet", SscHelpIdSet);

            // Sorting indices are passed as given: 0 here, then 3, 11 and 1 below. They do not
            // follow the order of registration.
            builder
                .RegisterType<MdcGroupViewModel>()
                .As<IGroupContentViewModel>()
                .WithParameter("associatedDocTypes", new[] { typeof(DataAcquisitionDocViewModelBase) })
                .WithParameter("sortingIndex", 0)
                .WithParameter("mdcHelpIdSet", MdcHelpIdSet);

            builder
                .RegisterType<LocalUserInterfaceGroupViewModel>()
                .As<IGroupContentViewModel>()
                .WithParameter("associatedDocTypes", new[] { typeof(LocalUserInterfaceDocViewModelBase) })
                .WithParameter("sortingIndex", 3);

            builder
                .RegisterType<DigitalOutput1GroupViewModel>()
                .As<IGroupContentViewModel>()
                .WithParameter("associatedDocTypes", new[] { typeof(InputOutputDoc1ViewModelBase) })
                .WithParameter("sortingIndex", 11);

            // Gets sortingIndex 1 even though it is registered after DigitalOutput1GroupViewModel,
            // which gets 11.
            builder
                .RegisterType<DigitalOutput2GroupViewModel>()
                .As<IGroupContentViewModel>()
                .WithParameter("associatedDocTypes", new[] { typeof(InputOutputDoc2ViewModelBase) })
                .WithParameter("sortingIndex", 1);
        }
    }
}
