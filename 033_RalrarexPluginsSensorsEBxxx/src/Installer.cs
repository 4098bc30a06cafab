/*
 * Registers the EBxxx sensor plugin's components with an Autofac ContainerBuilder when this module
 * loads. It registers shared sensor services, the plugin class, the device model type provider,
 * the plugin texts and help-tip storage. It then registers the group view models, each tied to the
 * document view-model types it applies to. Most registrations go through inherited helpers. The
 * last two call Autofac directly so they can also pass a sorting index, a help id or a reset
 * configuration.
 */
using Autofac;
using Ralrarex.Common.App;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Plugins.Sensors.EBxxx.Docs.Bases;
using Ralrarex.Plugins.Sensors.EBxxx.Docs.Parametrization.SubDocs;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SaveAndRestoreParameters;

namespace Ralrarex.Plugins.Sensors.EBxxx;
    
public class Installer : SensorPluginInstaller
{
    protected override void Load(ContainerBuilder builder)
    {
        RegisterSensorCommons(builder);
        RegisterSensorPlugin<SensorPlugin>(builder);
        RegisterDeviceModelTypeProvider<EBxxxDeviceModelTypeProvider>(builder);
        RegisterPluginTexts<EBxxxPluginTexts>(builder);
        RegisterHelpTipStorage(builder);

        // The string passed with the value is a constructor parameter name, so it must match the
        // view model's constructor for the value to be injected.
        RegisterGroupContentViewModelFor<StatesGroupViewModel>(
            builder,
            "associatedDocTypes", new[] { typeof(DeviceDocBaseViewModel<EBxxxDeviceModelBase>) });

        RegisterGroupContentViewModelWithDocDependency<ConditionDataGroupViewModel, DeviceDocBaseViewModel<EBxxxDeviceModelBase>>(builder);
        RegisterGroupContentViewModelFor<LocalUserInterfaceGroupViewModel>(
            builder,
            "associatedDocTypes", new[] { typeof(LocalUserInterfaceDocViewModelBase) });

        // WithParameter matches each value to a constructor parameter by name, so renaming a
        // parameter in the view model would stop that value from being supplied.
        builder.RegisterType<QualityGroupViewModel>()
            .As<IGroupContentViewModel>()
            .WithParameter("associatedDocTypes", new[] { typeof(QualityDocViewModelBase) })
            .WithParameter("sortingIndex", 0)
            .WithParameter("helpId", Ralrarex.Plugins.Sensors.EBxxx.Help.HelpIds.Quality);

        builder.RegisterType<ParameterSetupGroupViewModel>()
            .As<IGroupContentViewModel>()
            .WithParameter("associatedDocTypes", new[] { typeof(SaveAndRestoreParametersDocViewModel) })
            .WithParameter("resetSectionConfiguration", new CompleteResetSectionConfiguration())
            .WithParameter("sortingIndex", 10);
    }
}
