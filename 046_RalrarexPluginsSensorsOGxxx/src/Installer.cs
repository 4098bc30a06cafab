/*
 * Registers the OGxxx sensor plugin's services and group view models in an Autofac container when
 * the module loads, using the base installer's helpers for shared pieces and a direct registration
 * for the digital output group.
 */
using Autofac;
using Ralrarex.Common.App;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SaveAndRestoreParameters;

namespace Ralrarex.Plugins.Sensors.OGxxx;

public class Installer : SensorPluginInstaller
{
    protected override void Load(ContainerBuilder builder)
    {
        RegisterSensorCommons(builder);
        RegisterSensorPlugin<SensorPlugin>(builder);
        RegisterDeviceModelTypeProvider<OGxxxDeviceModelTypeProvider>(builder);
        RegisterPluginTexts<OGxxxPluginTexts>(builder);
        RegisterHelpTipStorage(builder);

        // Ties the parameter setup group to the parametrization document type only.
        RegisterGroupContentViewModelFor<ParameterSetupGroupViewModel>(builder,
            "associatedDocTypes", new[] { typeof(Docs.ParametrizationDocViewModel) });

        RegisterGroupContentViewModelFor<StatesGroupViewModel>(builder,
            "associatedDocTypes", new[] { typeof(Visuals.SensorPlugin.Docs.DeviceDocBaseViewModel<OGxxxDeviceModelBase>) });

        // Autofac matches both WithParameter values to this view model's constructor parameters by
        // name, so those names must stay in step.
        builder.RegisterType<DigitalOutput1GroupViewModel>()
            .As<IGroupContentViewModel>()
            .WithParameter("associatedDocTypes", new[] { typeof(Visuals.SensorPlugin.Docs.DeviceDocBaseViewModel<OGxxxDeviceModelBase>) })
            .WithParameter("sortingIndex", 3);
    }
}
