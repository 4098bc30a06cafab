/*
 * Registers the sensor plugin's parts with an Autofac container: shared sensor services, the
 * plugin itself, its device model type provider, texts and help tips, then the group content view
 * models, each tied to the document view model types it serves. The group registrations pass
 * constructor arguments by name, so each string must match a constructor parameter name of the
 * registered view model.
 */
using Autofac;
using Ralrarex.Common.App;
using Ralrarex.Common.SensorPlugin.SscConfiguration;
using Ralrarex.Plugins.Sensors.Pxxx.Docs.Bases;
using Ralrarex.Plugins.Sensors.Pxxx.Docs.Parametrization.SubDocs;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SaveAndRestoreParameters;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels;

namespace Ralrarex.Plugins.Sensors.Pxxx
{
    public class Installer : SensorPluginInstaller
    {
        protected override void Load(ContainerBuilder builder)
        {
            RegisterSensorCommons(builder);
            RegisterSensorPlugin<SensorPlugin>(builder);
            RegisterDeviceModelTypeProvider<PxxxDeviceModelTypeProvider>(builder);
            RegisterPluginTexts<PxxxPluginTexts>(builder);
            RegisterHelpTipStorage(builder);

            // Autofac matches "associatedDocTypes" by parameter name, so renaming that constructor
            // parameter breaks this registration only when the view model is resolved.
            RegisterGroupContentViewModelFor<ParameterSetupGroupViewModel>(builder, "associatedDocTypes",
                new[] { typeof(SaveAndRestoreParametersDocViewModel) });

            RegisterGroupContentViewModelFor<StatesGroupViewModel>(builder,
                "associatedDocTypes", new[] { typeof(DeviceDocBaseViewModel<PxxxDeviceModelBase>) });

            RegisterGroupContentViewModelWithDocDependency<ConditionDataGroupViewModel, DeviceDocBaseViewModel<PxxxDeviceModelBase>>(builder);

            // The same view model type is registered twice under IGroupContentViewModel, once per
            // SSC type. Resolving all implementations yields both, while resolving a single one
            // returns the last registration.
            builder.RegisterType<SscConfigurationGroupViewModel>()
                .As<Common.PluginInterfaces.IGroupContentViewModel>()
                .WithParameter("sscType", SscType.Ssc1)

                .WithParameter("associatedDocTypes", new[] { typeof(Ssc1DocViewModelBase) })
                .WithParameter("sscHelpIdSet", SscHelpIdSet)
                .WithParameter("useDefaultHelpTips", false);

            builder.RegisterType<SscConfigurationGroupViewModel>()
                .As<Common.PluginInterfaces.IGroupContentViewModel>()
                .WithParameter("sscType", SscType.Ssc2)
                .WithParameter("associatedDocTypes", new[] { typeof(Ssc2DocViewModelBase) })
                .WithParameter("sscHelpIdSet", SscHelpIdSet)
                .WithParameter("useDefaultHelpTips", false);
        }

        /// <summary>
        /// Both SSC registrations share this instance. Because it is static, it is initialized
        /// before Load reads it.
        /// </summary>
        private static readonly SscHelpIdSet SscHelpIdSet = new SscHelpIdSet
        { Polarity = "Pxxx.Polarity" };
    }
}
