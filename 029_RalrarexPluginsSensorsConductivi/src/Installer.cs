/*
 * Registers the conductivity plugin's parts with the Autofac container. These cover the common
 * sensor services, the plugin, the device model type provider, texts and help tips. It also links
 * group view models to the document view models they belong to, and adds a tooltip storage for
 * this plugin.
 */
using System.IO;
using Autofac;
using Ralrarex.Common.App;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.HelpTip.Storage;
using Ralrarex.Plugins.Sensors.Conductivity.Docs.Parametrization.SubDocs;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SaveAndRestoreParameters;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.Conductivity
{
    public class Installer : SensorPluginInstaller
    {
        protected override void Load(ContainerBuilder builder)
        {
            RegisterSensorCommons(builder);
            RegisterSensorPlugin<SensorPlugin>(builder);
            RegisterDeviceModelTypeProvider<ConductivityDeviceModelTypeProvider>(builder);
            RegisterPluginTexts<ConductivityPluginTexts>(builder);
            RegisterHelpTipStorage(builder);

            // Each group view model gets an associatedDocTypes parameter naming the document view
            // model types it is tied to. Here parameter setup is tied to the save-and-restore
            // parameters document.
            RegisterGroupContentViewModelFor<ParameterSetupGroupViewModel>(builder,
                "associatedDocTypes", new[]
                    {typeof (SaveAndRestoreParametersDocViewModel)});
            RegisterGroupContentViewModelFor<StatesGroupViewModel>(builder,
                "associatedDocTypes", new[]
                    {typeof (DeviceDocBaseViewModel<ConductivityDeviceModelBase>)});
            // Condition data declares its document dependency through a generic type argument
            // instead of the named associatedDocTypes parameter.
            RegisterGroupContentViewModelWithDocDependency<ConditionDataGroupViewModel,
                DeviceDocBaseViewModel<ConductivityDeviceModelBase>>(builder);

            // A single shared storage per container is identified as Conductivity. It reads
            // tooltips from Sensors\Conductivity\Help\Tooltips, joined onto
            // PathConfiguration.PluginFolder by Path.Combine.
            builder.RegisterType<HelpTipStorage>()
                .As<IHelpTipStorage>()
                .WithParameter("id", "Conductivity")
                .WithParameter("path", Path.Combine(PathConfiguration.PluginFolder, @"Sensors\Conductivity\Help\Tooltips"))
                .SingleInstance();
        }
    }
}
