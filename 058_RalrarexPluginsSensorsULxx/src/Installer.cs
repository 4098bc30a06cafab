/*
 * Registers the ULxx sensor plugin with an Autofac container builder. Base-class helpers register
 * the shared sensor services, the plugin class, the device model type provider, the texts and the
 * help-tip storage, and then the group content view models for the device's documents are added.
 * Each group is exposed as IGroupContentViewModel, and its "associatedDocTypes" parameter limits
 * it to the document view model types in which it appears. Static help-id and title settings are
 * handed to the groups as constructor parameters.
 */
using Autofac;
using Ralrarex.Common.App;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.SscConfiguration;
using Ralrarex.Plugins.Sensors.ULxx.Docs;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SaveAndRestoreParameters;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels;

namespace Ralrarex.Plugins.Sensors.ULxx
{
    public class Installer : SensorPluginInstaller
    {
        protected override void Load(ContainerBuilder builder)
        {
            RegisterSensorCommons(builder);
            RegisterSensorPlugin<SensorPlugin>(builder);
            RegisterDeviceModelTypeProvider<ULxxDeviceModelTypeProvider>(builder);
            RegisterPluginTexts<ULxxPluginTexts>(builder);
            RegisterHelpTipStorage(builder);

            // The parameter setup group is tied to parametrization documents, while the states
            // group and the groups below appear only in device documents for ULxx device model
            // 101015.
            this.RegisterGroupContentViewModelFor<ParameterSetupGroupViewModel>(builder,
                "associatedDocTypes", new[] { typeof(ParametrizationDocViewModel) });
            this.RegisterGroupContentViewModelFor<StatesGroupViewModel>(builder,
                "associatedDocTypes", new[] { typeof(DeviceDocBaseViewModel<ULxxDeviceModel101015>) });

            // Registered directly rather than through the group helper because it needs extra
            // parameters; like the groups around it, it belongs to this device's documents only.
            builder.RegisterType<SscConfigurationGroupViewModel>().As<IGroupContentViewModel>()
                .WithParameter("sscType", SscType.Ssc1)
                .WithParameter("associatedDocTypes", new[] { typeof(DeviceDocBaseViewModel<ULxxDeviceModel101015>) })
                .WithParameter("sscHelpIdSet", SscHelpIdSet)
                .WithParameter("hintTextCollections",
                               ULxxDeviceModel101015.CreateHintTextCollectionsForTeachBox());

            // WithParameter matches constructor parameters by name, so each string here must equal
            // a parameter name of the view model's constructor.
            builder.RegisterType<DigitalOutput1GroupViewModel>().As<IGroupContentViewModel>()
                .WithParameter("associatedDocTypes", new[] { typeof(DeviceDocBaseViewModel<ULxxDeviceModel101015>) })
                .WithParameter("alternativeSectionTitles", DigitalOutputAlternativeTitles)
                .WithParameter("sortingIndex", 2);
        }

        private static readonly SscHelpIdSet SscHelpIdSet = new()
        {
            SwitchModes = "ULxx.SwitchingModes"
        };

        /// <summary>
        /// Replaces the default section titles of the digital output group.
        /// </summary>
        private static readonly DigitalOutputAlternativeTitles DigitalOutputAlternativeTitles = new()
        {
            AlternativeLogicTitle = "External teach-in",
            AlternativeSourceSelectionTitle = "Function"
        };
    }
}
