/*
 * Registers the plugin's services with the Autofac container when the module loads. These are the
 * common sensor services, the plugin entry, the device model type provider, texts and help-tip
 * storage, followed by the group view models shown on docs. Generic template groups are tied to
 * doc types through the named constructor parameter associatedDocTypes. Some of them also receive
 * named values such as invalid values, SSC type, sorting index or a help-id set. The two static
 * help-id sets map this plugin's help keys into the slots that the generic SSC and MDC groups
 * expect.
 */
using Autofac;
using Ralrarex.Common.App;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.Sensor;
using Ralrarex.Common.PluginInterfaces.Texts;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.Mdc;
using Ralrarex.Common.SensorPlugin.SscConfiguration;
using Ralrarex.Plugins.Sensors.SELTETOR.Docs.Bases.SwitchingSignalChannels;
using Ralrarex.Plugins.Sensors.SELTETOR.Docs.Parametrization.SubDocs;
using Ralrarex.Plugins.Sensors.SELTETOR.Help;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Measurement;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SaveAndRestoreParameters;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels;

namespace Ralrarex.Plugins.Sensors.SELTETOR;

public class Installer : SensorPluginInstaller
{
    /// <summary>
    /// Shared by both SSC registrations below, so switching-signal channels 1 and 2 show the same
    /// help topics; its SwitchModes slot takes the switch-points key.
    /// </summary>
    private static readonly SscHelpIdSet SscHelpIdSet = new SscHelpIdSet
    {
        SwitchModes = HelpIds.SwitchPoints,
        Hysteresis = HelpIds.Hysteresis,
        Polarity = HelpIds.Polarity,
        ResponseDelay = HelpIds.ResponseDelay,
        ReleaseDelay = HelpIds.ReleaseDelay,
        MinimumPulseDuration = HelpIds.MinimumPulseDuration
    };

    private static readonly MdcHelpIdSet MdcHelpIdSet = new MdcHelpIdSet
    {
        MdcDescriptor = HelpIds.MdcDescriptor,
        MdcSource = HelpIds.MdcSource
    };

    protected override void Load(ContainerBuilder builder)
    {
        RegisterSensorCommons(builder);

        RegisterSensorPlugin<SensorPlugin>(builder);
        RegisterDeviceModelTypeProvider<SELTETORDeviceModelTypeProvider>(builder);

        RegisterPluginTexts<SELTETORPluginTexts>(builder);
        RegisterHelpTipStorage(builder);

        RegisterGroupContentViewModelFor<ParameterSetupGroupViewModel>(builder,
            "associatedDocTypes", new[] { typeof(SaveAndRestoreParametersDocViewModel) });

        RegisterGroupContentViewModelFor<StatesGroupViewModel>(builder,
            "associatedDocTypes", new[] { typeof(DeviceDocBaseViewModel<IDABDeviceModel>) });

        RegisterGroupContentViewModelWithDocDependency<ConditionDataGroupViewModel, DeviceDocBaseViewModel<IDABDeviceModel>>(builder);

        RegisterGroupContentViewModelFor<ProcessDataOutGroupViewModel>(builder,
            "associatedDocTypes", new[] { typeof(DeviceDocBaseViewModel<IDABDeviceModel>) });

        // Registered directly on the builder because it needs the plugin's invalid-value constant
        // as well as the doc types; WithParameter matches arguments by constructor parameter name.
        builder.RegisterType<MeasurementGroupViewModel>()
            .As<IGroupContentViewModel>()
            .WithParameter("associatedDocTypes", new[] { typeof(DeviceDocBaseViewModel<IDABDeviceModel>) })
            .WithParameter("invalidValues", SELTETORConstants.InvalidValues);

        // The same view model type is registered twice as IGroupContentViewModel, differing only
        // in sscType and in the doc base it attaches to (Ssc1 here, Ssc2 below).
        builder.RegisterType<SscConfigurationGroupViewModel>()
            .As<IGroupContentViewModel>()
            .WithParameter("sscType", SscType.Ssc1)
            .WithParameter("associatedDocTypes", new[] { typeof(Ssc1DocViewModelBase) })
            .WithParameter("sscHelpIdSet", SscHelpIdSet);

        builder.RegisterType<SscConfigurationGroupViewModel>()
            .As<IGroupContentViewModel>()
            .WithParameter("sscType", SscType.Ssc2)
            .WithParameter("associatedDocTypes", new[] { typeof(Ssc2DocViewModelBase) })
            .WithParameter("sscHelpIdSet", SscHelpIdSet);

        builder.RegisterType<MdcGroupViewModel>()
            .As<IGroupContentViewModel>()
            .WithParameter("associatedDocTypes", new[] { typeof(Docs.Bases.DataAcquisitionDocViewModelBase) })
            .WithParameter("sortingIndex", 0)
            .WithParameter("mdcHelpIdSet", MdcHelpIdSet);
    }
}
