/*
 * Registers the AxMulti plugin's parts in the Autofac container when the module loads. These are
 * the shared sensor services, the plugin, the device model type provider, texts, help tips and
 * group view models tied to document types. The measurement group is gated by a condition
 * evaluated per item, document and device model.
 */
using Autofac;
using Ralrarex.Common.App;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.AxMulti.Base;
using Ralrarex.Plugins.Sensors.AxMulti.Docs;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Measurement;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SaveAndRestoreParameters;

namespace Ralrarex.Plugins.Sensors.AxMulti;

public class Installer : SensorPluginInstaller
{
    protected override void Load(ContainerBuilder builder)
    {
        RegisterSensorCommons(builder);

        RegisterSensorPlugin<SensorPlugin>(builder);

        RegisterDeviceModelTypeProvider<AxMultiDeviceModelTypeProvider>(builder);

        RegisterPluginTexts<AxMultiPluginTexts>(builder);

        RegisterHelpTipStorage(builder);

        // The process data out group is tied to the AxMulti device document type, and the
        // parameter setup group to the parametrization document type.
        RegisterGroupContentViewModelFor<ProcessDataOutGroupViewModel>(builder, "associatedDocTypes", new[] { typeof(DeviceDocBaseViewModel<AxMultiDeviceModelBase>) });
        RegisterGroupContentViewModelFor<ParameterSetupGroupViewModel>(builder, "associatedDocTypes", new[] { typeof(ParametrizationDocViewModel) });
        RegisterGroupContentViewModelWithDocDependency<ConditionDataGroupViewModel, DeviceDocBaseViewModel<AxMultiDeviceModelBase>>(builder);

        // The measurement group applies only to AxMulti device documents whose model is not an
        // AxMultiDeviceModelAoBase, so those models get no measurement group.
        RegisterGroupContentViewModelFor<MeasurementGroupViewModel>(builder, "deviceModelDependentIsAssociatedCondition", new DeviceModelDependentIsAssociatedCondition((item, doc, deviceModel)
            => doc is DeviceDocBaseViewModel<AxMultiDeviceModelBase> && deviceModel is not AxMultiDeviceModelAoBase));
    }
}
