/*
 * Adds the plugin's services to an Autofac container when the module loads. It registers the
 * shared sensor services, the plugin class, the device model type provider, the texts and the help
 * tips. It then registers the group view models shown for a device. Four measurement groups
 * register the same view model type as IGroupContentViewModel. They differ only in their title and
 * in which measurement signal, X0 to X3, they read from the device model. Autofac keeps every
 * registration, so asking for all IGroupContentViewModel services returns each group.
 */
namespace Ralrarex.Plugins.Sensors.AxMvp
{
    using System;

    using Autofac;

    using Ralrarex.Common.App;
    using Ralrarex.Common.PluginInterfaces;
    using Ralrarex.Plugins.Sensors.AxMvp.Docs.Parametrization.SubDocs;
    using Ralrarex.Visuals.SensorPlugin.Docs;
    using Ralrarex.Visuals.SensorPlugin.Groups;
    using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates;
    using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Measurement;
    using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SaveAndRestoreParameters;

    public class Installer : SensorPluginInstaller
    {
        protected override void Load(ContainerBuilder builder)
        {
            this.RegisterSensorCommons(builder);
            this.RegisterSensorPlugin<SensorPlugin>(builder);
            this.RegisterDeviceModelTypeProvider<AxMvpDeviceModelTypeProvider>(builder);
            this.RegisterPluginTexts<AxMvpPluginTexts>(builder);
            this.RegisterHelpTipStorage(builder);

            // The parameter setup group is linked to the save-and-restore parameters doc and gets
            // a factory reset section configuration. Each string is matched by name to a
            // constructor parameter of the view model, so renaming that parameter breaks the
            // match.
            this.RegisterGroupContentViewModelFor<ParameterSetupGroupViewModel>(
                builder,
                ("associatedDocTypes", new[] { typeof(SaveAndRestoreParametersDocViewModel) }),
                ("resetSectionConfiguration", new FactoryResetResetSectionConfiguration()));

            // The condition data group depends on the device doc typed to this plugin's device
            // model base.
            this.RegisterGroupContentViewModelWithDocDependency<
                ConditionDataGroupViewModel, DeviceDocBaseViewModel<AxMvpDeviceModelBase>>(builder);

            // Measurement Groups
            builder
                .RegisterType<MeasurementGroupViewModel>()
                .As<IGroupContentViewModel>()
                .WithParameter("associatedDocTypes", new[] { typeof(DeviceDocBaseViewModel<AxMvpDeviceModelBase>) })
                .WithParameter("groupTitle", GroupTitles.MeasurementChannel0)
                .WithParameter(
                    "overwritingMeasurementSignalDefinition",
                    (Func<Common.SensorPlugin.DeviceLayer.DeviceModel.IDeviceModel, Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric.INumericSignal>)
                    (x => x.GetSignal<Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement.IMeasurementValueX0Signal>()));

            // The cast to a Func type gives the lambda a concrete delegate type. WithParameter
            // takes the value as an object, and a lambda cannot convert to object without that.
            // This block reads the X1 signal under the channel 1 title.
            builder
                .RegisterType<MeasurementGroupViewModel>()
                .As<IGroupContentViewModel>()
                .WithParameter("associatedDocTypes", new[] { typeof(DeviceDocBaseViewModel<AxMvpDeviceModelBase>) })
                .WithParameter("groupTitle", GroupTitles.MeasurementChannel1)
                .WithParameter(
                    "overwritingMeasurementSignalDefinition",
                    (Func<Common.SensorPlugin.DeviceLayer.DeviceModel.IDeviceModel, Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric.INumericSignal>)
                    (x => x.GetSignal<Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement.IMeasurementValueX1Signal>()));

            // This channel 2 registration reads the X2 signal. Title and signal must be changed
            // together, or the group will show one channel's title with another channel's values.
            builder
                .RegisterType<MeasurementGroupViewModel>()
                .As<IGroupContentViewModel>()
                .WithParameter("associatedDocTypes", new[] { typeof(DeviceDocBaseViewModel<AxMvpDeviceModelBase>) })
                .WithParameter("groupTitle", GroupTitles.MeasurementChannel2)
                .WithParameter(
                    "overwritingMeasurementSignalDefinition",
                    (Func<Common.SensorPlugin.DeviceLayer.DeviceModel.IDeviceModel, Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric.INumericSignal>)
                    (x => x.GetSignal<Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement.IMeasurementValueX2Signal>()));

            // This is the last channel, reading X3. Another channel would need its own block with
            // the next title and the next signal interface.
            builder
                .RegisterType<MeasurementGroupViewModel>()
                .As<IGroupContentViewModel>()
                .WithParameter("associatedDocTypes", new[] { typeof(DeviceDocBaseViewModel<AxMvpDeviceModelBase>) })
                .WithParameter("groupTitle", GroupTitles.MeasurementChannel3)
                .WithParameter(
                    "overwritingMeasurementSignalDefinition",
                    (Func<Common.SensorPlugin.DeviceLayer.DeviceModel.IDeviceModel, Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric.INumericSignal>)
                    (x => x.GetSignal<Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement.IMeasurementValueX3Signal>()));
        }
    }
}
