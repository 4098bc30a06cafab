/*
 * Registers the RR30 plugin's services and UI group view models with an Autofac container. The
 * shared sensor services come first. Then each group view model is registered as
 * IGroupContentViewModel, and its constructor arguments say which document view models the group
 * belongs to, and sometimes where it sorts or which switching channel it serves. Several types are
 * registered more than once with different arguments, so resolving all IGroupContentViewModel
 * services gives one instance per registration.
 */
using Autofac;
using Ralrarex.Common.App;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Plugins.Sensors.RR30.Docs;
using Ralrarex.Plugins.Sensors.RR30.Docs.Bases;
using Ralrarex.Plugins.Sensors.RR30.Docs.Bases.InputOutput;
using Ralrarex.Plugins.Sensors.RR30.Docs.Bases.SwitchingSignalChannels;
using Ralrarex.Plugins.Sensors.RR30.Docs.Parametrization.SubDocs;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Measurement;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SaveAndRestoreParameters;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels;

namespace Ralrarex.Plugins.Sensors.RR30;

public class Installer : SensorPluginInstaller
{
    protected override void Load(Autofac.ContainerBuilder builder)
    {
        // The common sensor services, plugin, device model type provider, texts and help-tip
        // storage are registered before the group view models that may depend on them.
        RegisterSensorCommons(builder);
        RegisterSensorPlugin<SensorPlugin>(builder);
        RegisterDeviceModelTypeProvider<RR30DeviceModelTypeProvider>(builder);
        RegisterPluginTexts<RR30PluginTexts>(builder);
        RegisterHelpTipStorage(builder);

        // WithParameter and these helper arguments bind by constructor parameter name, so strings
        // such as "associatedDocTypes" must match the view model constructors exactly or
        // resolution fails at runtime.
        RegisterGroupContentViewModelFor<OperationTimeGroupViewModel>(builder, "associatedDocTypes", new[] { typeof(CmDocViewModel) });
        // MeasurementGroupViewModel is registered twice with opposite device-model checks, so at
        // most one condition can hold for a given model. For example, a CmDocViewModel on an
        // RR30DeviceModel5007 passes this condition, and the next registration rejects it because
        // of its `is not RR30DeviceModel5007` test.
        builder.RegisterType<MeasurementGroupViewModel>().As<IGroupContentViewModel>()
            .WithParameter("deviceModelDependentIsAssociatedCondition",
                new DeviceModelDependentIsAssociatedCondition(
                    (item, doc, deviceModel) => (doc
                                is DataAcquisitionDocViewModelBase
                                or InputOutputDocViewModelBase
                                or LocalUserInterfaceDocViewModelBase
                                or QualityDocViewModelBase
                                or SignalProcessingDocViewModelBase
                                or CmDocViewModel)
                            && deviceModel is RR30DeviceModel5007));

        // This registration covers every other RR30 model, and there the group attaches only to
        // the generic device document rather than to the split documents above.
        builder.RegisterType<MeasurementGroupViewModel>().As<IGroupContentViewModel>()
            .WithParameter("deviceModelDependentIsAssociatedCondition",
                new DeviceModelDependentIsAssociatedCondition(
                    (item, doc, deviceModel) => doc is DeviceDocBaseViewModel<RR30DeviceModelBase> && deviceModel is not RR30DeviceModel5007)
            );

        RegisterGroupContentViewModelFor<StatesGroupViewModel>(builder, "associatedDocTypes", new[] { typeof(DeviceDocBaseViewModel<RR30DeviceModelBase>) });
        RegisterGroupContentViewModelWithDocDependency<ConditionDataGroupViewModel, DeviceDocBaseViewModel<RR30DeviceModelBase>>(builder);
        RegisterGroupContentViewModelFor<ProcessDataOutGroupViewModel>(builder, "associatedDocTypes", new[] { typeof(DeviceDocBaseViewModel<RR30DeviceModelBase>) });
        RegisterGroupContentViewModelFor<SwitchCountsGroupViewModel>(builder, "associatedDocTypes", new[] { typeof(DeviceDocBaseViewModel<RR30DeviceModelBase>) });
        RegisterGroupContentViewModelFor<PowerSupplyGroupViewModel>(builder, "associatedDocTypes", new[] { typeof(CmDocViewModel) });
        RegisterGroupContentViewModelFor<DeviceTemperatureGroupViewModel>(builder, "associatedDocTypes", new[] { typeof(CmDocViewModel) });
        // This is the only registration here with sortingIndex 50; the other explicit indices are
        // 0, 1 and 3.
        builder.RegisterType<ParameterSetupGroupViewModel>().As<IGroupContentViewModel>()
            .WithParameter("associatedDocTypes", new[] { typeof(SaveAndRestoreParametersDocViewModel) })
            .WithParameter("sortingIndex", 50);

        // The three SscConfigurationGroupViewModel registrations differ only in sscType and
        // document base type, and each becomes its own group instance. The third pairs
        // SscType.Ssc2Ssc3 with Ssc4DocViewModelBase.
        builder.RegisterType<SscConfigurationGroupViewModel>().As<IGroupContentViewModel>()
       .WithParameter("sscType", SscType.Ssc1)
       .WithParameter("associatedDocTypes", new[] { typeof(Ssc1DocViewModelBase) });
        builder.RegisterType<SscConfigurationGroupViewModel>().As<IGroupContentViewModel>()
            .WithParameter("sscType", SscType.Ssc2)
            .WithParameter("associatedDocTypes", new[] { typeof(Ssc2DocViewModelBase) });
        builder.RegisterType<SscConfigurationGroupViewModel>().As<IGroupContentViewModel>()
    .WithParameter("sscType", SscType.Ssc2Ssc3)
    .WithParameter("associatedDocTypes", new[] { typeof(Ssc4DocViewModelBase) });

        // MdcGroupViewModel and QualityGroupViewModel both use sortingIndex 0 but attach to
        // different document bases.
        builder.RegisterType<MdcGroupViewModel>().As<IGroupContentViewModel>()
            .WithParameter("associatedDocTypes", new[] { typeof(DataAcquisitionDocViewModelBase) })
            .WithParameter("sortingIndex", 0);
        builder.RegisterType<QualityGroupViewModel>().As<IGroupContentViewModel>()
            .WithParameter("associatedDocTypes", new[] { typeof(QualityDocViewModelBase) })
            .WithParameter("sortingIndex", 0);
        builder.RegisterType<LocalUserInterfaceGroupViewModel>().As<IGroupContentViewModel>()
            .WithParameter("associatedDocTypes", new[] { typeof(LocalUserInterfaceDocViewModelBase) })
            .WithParameter("sortingIndex", 3);
        // The two digital output groups share sortingIndex 1, each tied to its own input/output
        // document base.
        builder.RegisterType<DigitalOutput1GroupViewModel>().As<IGroupContentViewModel>()
            .WithParameter("associatedDocTypes", new[] { typeof(InputOutput1DocViewModelBase) })
            .WithParameter("sortingIndex", 1);
        builder.RegisterType<DigitalOutput2GroupViewModel>().As<IGroupContentViewModel>()
            .WithParameter("associatedDocTypes", new[] { typeof(InputOutput2DocViewModelBase) })
            .WithParameter("sortingIndex", 1);
    }
}
