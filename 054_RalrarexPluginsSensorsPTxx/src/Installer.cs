/*
 * Registers the PTxx sensor plugin with an Autofac container. It first registers the shared sensor
 * services, the plugin, its device model type provider, its texts and the help tip storage. It
 * then registers group view models, each tied by a named setting to the document or device model
 * types where it applies.
 */
using Ralrarex.Common.App;
using Ralrarex.Plugins.Sensors.PTxx.Docs;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Flex;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Measurement;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SaveAndRestoreParameters;
using Autofac;

namespace Ralrarex.Plugins.Sensors.PTxx
{
    public class Installer : SensorPluginInstaller
    {
        protected override void Load(ContainerBuilder builder)
        {
            RegisterSensorCommons(builder);
            RegisterSensorPlugin<SensorPlugin>(builder);
            RegisterDeviceModelTypeProvider<PTxxDeviceModelTypeProvider>(builder);
            RegisterPluginTexts<PTxxPluginTexts>(builder);
            RegisterHelpTipStorage(builder);

            // The parameter setup group applies only when the device model derives from
            // PTxxIolDeviceModelBase and the document is a ParametrizationDocViewModel; the item
            // argument is not used by the condition.
            RegisterGroupContentViewModelFor<ParameterSetupGroupViewModel>(builder, "deviceModelDependentIsAssociatedCondition", new Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Measurement.DeviceModelDependentIsAssociatedCondition((item, doc, deviceModel) =>
                deviceModel is PTxxIolDeviceModelBase && doc is ParametrizationDocViewModel));

            RegisterGroupContentViewModelFor<StatesGroupViewModel>(builder, "associatedDocTypes",
                new [] { typeof(DeviceDocBaseViewModel<PTxxIolDeviceModelBase>) });

            RegisterGroupContentViewModelWithDocDependency<ConditionDataGroupViewModel, DeviceDocBaseViewModel<PTxxIolDeviceModelBase>>(builder);

            // The flex info group for flex models is bound to parametrization and monitoring
            // documents and gets the Rtd sensor type state as an extra visibility state.
            RegisterGroupContentViewModelFor<FlexInfoGroupViewModel<PTxxFlexDeviceModelBase>>(builder, ("associatedDocTypes", new[] { typeof(ParametrizationDocViewModel), typeof(MonitoringDocViewModel) }), ("additionalTypeVisibilityStates", new System.Enum[]{Parameters.SensorTypeClassParameter.SensorTypeStates.Rtd}));

            RegisterGroupContentViewModelFor<CoefficientGroupViewModel>(builder, "associatedDocTypes", new [] { typeof(ParametrizationDocViewModel), typeof(MonitoringDocViewModel) });
        }
    }
}
