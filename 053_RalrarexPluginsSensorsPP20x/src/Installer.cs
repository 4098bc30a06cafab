/*
 * Registers the PP20x sensor plugin's parts with an Autofac container builder, using helper
 * methods inherited from SensorPluginInstaller. Load first adds the shared sensor services, the
 * plugin itself, its device model type provider and its texts. It then registers four group view
 * models, each tied to document view model types by an "associatedDocTypes" type array or by a
 * generic doc dependency.
 */
using Autofac;
using Ralrarex.Common.App;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates;
using Ralrarex.Plugins.Sensors.PP20x.Docs.Parametrization.SubDocs;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SaveAndRestoreParameters;
using Ralrarex.Plugins.Sensors.PP20x.Docs.Monitoring.SubDocs;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.PP20x
{
    public class Installer : SensorPluginInstaller
    {
        protected override void Load(ContainerBuilder builder)
        {
            RegisterSensorCommons(builder);
            RegisterSensorPlugin<SensorPlugin>(builder);
            RegisterDeviceModelTypeProvider<PP20xDeviceModelTypeProvider>(builder);
            RegisterPluginTexts<PP20xPluginTexts>(builder);
            RegisterGroupContentViewModelFor<ParameterSetupGroupViewModel>(builder, "associatedDocTypes", new[] { typeof(SaveAndRestoreParametersDocViewModel) });
            RegisterGroupContentViewModelFor<StatesGroupViewModel>(builder, "associatedDocTypes", new[] { typeof(DeviceDocBaseViewModel<PP20xDeviceModelBase>) });
            // Unlike the other group registrations, this one gives its document type as a second
            // generic argument instead of a named array.
            RegisterGroupContentViewModelWithDocDependency<ConditionDataGroupViewModel, DeviceDocBaseViewModel<PP20xDeviceModelBase>>(builder);
            RegisterGroupContentViewModelFor<MdcGroupViewModel>(
                builder, "associatedDocTypes", new[] { typeof(DataAcquisitionParametrizationDocViewModel), typeof(DataAcquisitionMonitoringDocViewModel) });
        }
    }
}
