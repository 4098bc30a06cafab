/*
 * Registers the plugin's services in Load: shared sensor services, the plugin class, its device
 * model type provider, texts and help tip storage, then generic group view models tied to where
 * they appear. The parameter setup group is gated by a predicate over item, document and device
 * model, while the states and flex info groups are tied to document types.
 */
using Autofac;

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

using Ralrarex.Plugins.Sensors.CleverLevel.Docs.Parametrization.SubDocs.Switch.SubDocs;

using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Measurement;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SaveAndRestoreParameters;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Flex;
using Ralrarex.Common.App;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates;

namespace Ralrarex.Plugins.Sensors.CleverLevel
{
    public class Installer : SensorPluginInstaller
    {
        protected override void Load(ContainerBuilder builder)
        {
            RegisterSensorCommons(builder);
            RegisterSensorPlugin<SensorPlugin>(builder);

            RegisterDeviceModelTypeProvider<CleverLevelDeviceModelTypeProvider>(builder);
            RegisterPluginTexts<CleverLevelPluginTexts>(builder);
            RegisterHelpTipStorage(builder);

            // Register Group Content ViewModels for Generic Group ViewModels
            RegisterGroupContentViewModelFor<ParameterSetupGroupViewModel>(builder, "deviceModelDependentIsAssociatedCondition", new DeviceModelDependentIsAssociatedCondition((item, doc, deviceModel) =>
            {
                // The group applies only when the device model derives from one of these two bases
                // and the document is a Switch 1 or Switch 2 parametrization document; any other
                // device model makes the lambda return false at the end.
                var hasRelevantDeviceModel = deviceModel is CleverLevelIolDeviceModelBase or CleverLevelFlexDeviceModelLxFSBase;

                if (hasRelevantDeviceModel)
                {
                    var deviceModelIsAssociated = doc is Switch1ParametrizationDocViewModel or Switch2ParametrizationDocViewModel;

                    return deviceModelIsAssociated;
                }

                return hasRelevantDeviceModel;
            }));

            // StatesGroup
            RegisterGroupContentViewModelFor<StatesGroupViewModel>(builder, "associatedDocTypes", new[] { typeof(DeviceDocBaseViewModel<CleverLevelDeviceModelBase>) });

            // FlexInfoGroup
            RegisterGroupContentViewModelFor<FlexInfoGroupViewModel<CleverLevelFlexDeviceModelBase>>(builder, "associatedDocTypes", new[] { typeof(Base.ChartDocViewModelBase) });
        }
    }
}
