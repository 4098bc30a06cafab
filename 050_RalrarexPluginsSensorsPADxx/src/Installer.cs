/*
 * Registers this plugin's services with Autofac. These are the shared sensor services, the plugin
 * class, the device type provider, the texts, the help tip storage and three group content view
 * models, each tied to the document types it serves.
 */
using Autofac;
using Ralrarex.Common.App;
using Ralrarex.Plugins.Sensors.PADxx.Docs.Parametrization.SubDocs;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SaveAndRestoreParameters;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates;

namespace Ralrarex.Plugins.Sensors.PADxx
{
    public class Installer : SensorPluginInstaller
    {
        protected override void Load(ContainerBuilder builder)
        {
            RegisterSensorCommons(builder);

            RegisterSensorPlugin<SensorPlugin>(builder);

            RegisterDeviceModelTypeProvider<PADxxDeviceModelTypeProvider>(builder);

            RegisterPluginTexts<PADxxPluginTexts>(builder);

            RegisterHelpTipStorage(builder);

            // The named argument "associatedDocTypes" supplies the document types this group is
            // associated with. Here that is only the save-and-restore parameters document.
            RegisterGroupContentViewModelFor<ParameterSetupGroupViewModel>(
                builder, "associatedDocTypes", new[] { typeof(SaveAndRestoreParametersDocViewModel) });

            RegisterGroupContentViewModelFor<StatesGroupViewModel>(
                builder, "associatedDocTypes", new[] { typeof(DeviceDocBaseViewModel<IPADxxDeviceModel>) });

            // Here the association comes from the second type argument, the PADxx device document
            // base, rather than from a named list.
            RegisterGroupContentViewModelWithDocDependency<ConditionDataGroupViewModel, DeviceDocBaseViewModel<IPADxxDeviceModel>>(
                builder);
        }
    }
}
