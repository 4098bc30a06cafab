/*
 * Registers the plugin's pieces with the Autofac container. These are the shared sensor services,
 * the plugin entry point, the device model type provider, the texts, the help tip storage, and
 * three group content view models, each tied to a document view model.
 */
using Autofac;
using Ralrarex.Common.App;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.Utils;
using Ralrarex.Common.Utils.Associate;
using Ralrarex.Plugins.Sensors.H501xx.Docs.Parametrization.SubDocs;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SaveAndRestoreParameters;

namespace Ralrarex.Plugins.Sensors.H501xx
{
    public class Installer : SensorPluginInstaller
    {
        protected override void Load(ContainerBuilder builder)
        {
            RegisterSensorCommons(builder);
            RegisterSensorPlugin<SensorPlugin>(builder);
            RegisterDeviceModelTypeProvider<H501XxDeviceModelTypeProvider>(builder);
            RegisterPluginTexts<H501xxPluginTexts>(builder);
            RegisterHelpTipStorage(builder);

            // The document view model type goes in as the constructor argument named
            // associatedDocTypes.
            RegisterGroupContentViewModelFor<ParameterSetupGroupViewModel>(builder, "associatedDocTypes", new[] { typeof(GeneralSettingsParametrizationDocViewModel) });
            RegisterGroupContentViewModelFor<ProcessDataOutGroupViewModel>(builder, "associatedDocTypes", new[] { typeof(DeviceDocBaseViewModel<H501xxDeviceModelBase>) });
            // This group is registered directly, not through RegisterGroupContentViewModelFor, so
            // it can also carry sortingIndex 1 and an association condition on the H501xx device
            // document.
            builder.RegisterType<ConditionDataGroupViewModel>().As<IGroupContentViewModel>()
                .WithParameter("sortingIndex", 1)
                .WithAssociatedConditions(Associate.WithDoc<DeviceDocBaseViewModel<H501xxDeviceModelBase>>());
        }
    }
}
