/*
 * Registers the OM60 plugin's services with an Autofac container builder: the shared sensor
 * services, the plugin, its device model type provider, texts and help tips, then the group view
 * models bound to documents by type. Two SSC configuration groups are registered under the same
 * group interface, one for each switching channel.
 */
using Autofac;
using Ralrarex.Common.App;
using Ralrarex.Common.SensorPlugin.SscConfiguration;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SaveAndRestoreParameters;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels;

namespace Ralrarex.Plugins.Sensors.OM60
{
    /// <summary>
    /// Class to install the Sensor Plugin including all depending services, in the form of the
    /// other optical sensor plugins' installers: beside the plugin's own groups (which choose their
    /// documents themselves), the generic groups of the documents they leave empty.
    /// </summary>
    public class Installer : SensorPluginInstaller
    {
        /// <inheritdoc />
        protected override void Load(ContainerBuilder builder)
        {
            RegisterSensorCommons(builder);
            RegisterSensorPlugin<SensorPlugin>(builder);
            RegisterDeviceModelTypeProvider<OM60DeviceModelTypeProvider>(builder);
            RegisterPluginTexts<OM60PluginTexts>(builder);
            RegisterHelpTipStorage(builder);

            RegisterGroupContentViewModelFor<ParameterSetupGroupViewModel>(builder,
                "associatedDocTypes", new[] { typeof(Docs.Parametrization.SubDocs.SaveAndRestoreParametersDocViewModel) });
            // The states group is bound to the closed generic device document over
            // OM60DeviceModelBase.
            RegisterGroupContentViewModelFor<StatesGroupViewModel>(builder,
                "associatedDocTypes", new[] { typeof(Visuals.SensorPlugin.Docs.DeviceDocBaseViewModel<OM60DeviceModelBase>) });

            // Autofac matches these parameters to the constructor by name, so "sscType",
            // "associatedDocTypes" and "sscHelpIdSet" must keep the constructor's spelling.
            builder.RegisterType<SscConfigurationGroupViewModel>()
                .As<Common.PluginInterfaces.IGroupContentViewModel>()
                .WithParameter("sscType", SscType.Ssc1)
                .WithParameter("associatedDocTypes", new[] { typeof(Docs.Bases.SwitchingSignalChannels.Ssc1DocViewModelBase) })
                .WithParameter("sscHelpIdSet", new SscHelpIdSet());
            // The second registration of the same type differs only in channel and document base,
            // so resolving all group view models yields both.
            builder.RegisterType<SscConfigurationGroupViewModel>()
                .As<Common.PluginInterfaces.IGroupContentViewModel>()
                .WithParameter("sscType", SscType.Ssc2)
                .WithParameter("associatedDocTypes", new[] { typeof(Docs.Bases.SwitchingSignalChannels.Ssc2DocViewModelBase) })
                .WithParameter("sscHelpIdSet", new SscHelpIdSet());
        }
    }
}
