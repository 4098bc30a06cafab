/*
 * Registers the O40 sensor plugin in an Autofac container builder. It first adds the shared sensor
 * services, the plugin class, the device model type provider, the texts and the help-tip storage,
 * and then adds each group content view model. Most groups are tied to the documents they belong
 * to through an "associatedDocTypes" constructor parameter. The last three are registered directly
 * as IGroupContentViewModel with further named parameters.
 */
using Autofac;
using Ralrarex.Common.App;
using Ralrarex.Common.SensorPlugin.SscConfiguration;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Measurement;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SaveAndRestoreParameters;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels;

namespace Ralrarex.Plugins.Sensors.O40
{
    /// <summary>
    /// Class to install the Sensor Plugin including all depending services.
    /// </summary>
    public class Installer : SensorPluginInstaller
    {
        /// <summary>
        /// Static and shared, and handed only to the SSC configuration group. SwitchModes is the
        /// only help id it sets.
        /// </summary>
        private static readonly SscHelpIdSet SscHelpSet = new SscHelpIdSet()
        {
            SwitchModes = "O40.SwitchingModes"
        };

        /// <inheritdoc />
        protected override void Load(ContainerBuilder builder)
        {
            RegisterSensorCommons(builder);
            RegisterSensorPlugin<SensorPlugin>(builder);
            RegisterDeviceModelTypeProvider<O40DeviceModelTypeProvider>(builder);
            RegisterPluginTexts<O40PluginTexts>(builder);
            RegisterHelpTipStorage(builder);

            // The array form passes several named constructor parameters at once: the associated
            // document types and a factory-reset section configuration.
            RegisterGroupContentViewModelFor<ParameterSetupGroupViewModel>(builder, new (string, object)[]
            {
                ("associatedDocTypes", new[] { typeof(Docs.Parametrization.SubDocs.SaveAndRestoreParametersDocViewModel) }),
                ("resetSectionConfiguration", new FactoryResetResetSectionConfiguration())
            });

            RegisterGroupContentViewModelFor<MeasurementGroupViewModel>(builder,
                "associatedDocTypes", new[] { typeof(Visuals.SensorPlugin.Docs.DeviceDocBaseViewModel<O40DeviceModelBase>) });

            RegisterGroupContentViewModelFor<StatesGroupViewModel>(builder,
                "associatedDocTypes", new[] { typeof(Visuals.SensorPlugin.Docs.DeviceDocBaseViewModel<O40DeviceModelBase>) });

            // This group gets its document type as a generic argument, not through a named
            // "associatedDocTypes" parameter.
            RegisterGroupContentViewModelWithDocDependency<ConditionDataGroupViewModel, Visuals.SensorPlugin.Docs.DeviceDocBaseViewModel<O40DeviceModelBase>>(builder);

            RegisterGroupContentViewModelFor<ProcessDataOutGroupViewModel>(builder,
                "associatedDocTypes", new[] { typeof(Visuals.SensorPlugin.Docs.DeviceDocBaseViewModel<O40DeviceModelBase>) });

            RegisterGroupContentViewModelFor<LocalUserInterfaceGroupViewModel>(builder,
                "associatedDocTypes", new[] { typeof(Docs.Bases.LocalUserInterfaceDocViewModelBase) });

            RegisterGroupContentViewModelFor<DeviceTemperatureGroupViewModel>(builder,
                "associatedDocTypes", new[] { typeof(Docs.DiagnosisDocViewModel) });

            // WithParameter matches values to constructor parameters by name, so renaming a
            // constructor parameter of these view models breaks their resolution.
            builder.RegisterType<SscConfigurationGroupViewModel>()
                .As<Common.PluginInterfaces.IGroupContentViewModel>()
                .WithParameter("sscType", SscType.Ssc1)
                .WithParameter("associatedDocTypes", new[] { typeof(Docs.Bases.SscDocViewModelBase) })
                .WithParameter("sscHelpIdSet", SscHelpSet);

            // A sortingIndex of 1 places this group after any group with index 0 in the same pane.
            builder.RegisterType<QualityGroupViewModel>()
                .As<Common.PluginInterfaces.IGroupContentViewModel>()
                .WithParameter("associatedDocTypes", new[] { typeof(Docs.Bases.DataAcquisitionDocViewModelBase) })
                .WithParameter("sortingIndex", 1);

            // Tied to the input/output document base type, so every document derived from it shows
            // this group.
            builder.RegisterType<DigitalOutput1GroupViewModel>()
                .As<Common.PluginInterfaces.IGroupContentViewModel>()
                .WithParameter("associatedDocTypes", new[] { typeof(Docs.Bases.InputOutputDocViewModelBase) })
                .WithParameter("sortingIndex", 1);
        }
    }
}
