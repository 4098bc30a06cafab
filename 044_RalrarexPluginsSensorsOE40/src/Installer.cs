/*
 * Registers the OE40 sensor plugin's services and screen group view models with an Autofac
 * container builder. Load first makes the shared sensor registrations through the base installer,
 * then registers each group view model as an IGroupContentViewModel. Named parameters tie each
 * group to the doc view model types it belongs to and to its help ids. The two help id sets are
 * fields, so one instance of each is handed to every registration that uses it.
 */
using Autofac;
using Ralrarex.Common.App;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin;
using Ralrarex.Common.SensorPlugin.HelpIdSets;
using Ralrarex.Common.SensorPlugin.SscConfiguration;
using Ralrarex.Common.Utils;
using Ralrarex.Common.Utils.Associate;
using Ralrarex.Plugins.Sensors.OE40.Docs.Bases;
using Ralrarex.Plugins.Sensors.OE40.Docs.Bases.SwitchingSignalChannels;
using Ralrarex.Plugins.Sensors.OE40.Docs.Parametrization.SubDocs;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SaveAndRestoreParameters;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels;

namespace Ralrarex.Plugins.Sensors.OE40
{
    public class Installer : SensorPluginInstaller
    {
        private readonly MeasurementRangeHelpIdSet _helpIdSetForMeasurementRange = new()
        {
            HeaderId = "OE40.MeasuringRange",
            ZeroPositionId = "OE40.ZeroPosition"
        };

        /// <summary>
        /// Used by both switching-signal-channel registrations, so Ssc1 and Ssc2 share the same
        /// help ids.
        /// </summary>
        private readonly SscHelpIdSet _helpIdSetForSscGroups = new()
        {
            SwitchModes = "OE40.SwitchingModes",
            Hysteresis = "OE40.Hysteresis",
        };

        protected override void Load(ContainerBuilder builder)
        {
            RegisterSensorCommons(builder);
            RegisterSensorPlugin<SensorPlugin>(builder);
            RegisterDeviceModelTypeProvider<OE40DeviceModelTypeProvider>(builder);
            RegisterPluginTexts<OE40PluginTexts>(builder);
            RegisterHelpTipStorage(builder);

            // The string key must match the view model's constructor parameter name exactly,
            // because Autofac matches named parameters by name.
            RegisterGroupContentViewModelFor<ParameterSetupGroupViewModel>(
                builder,
                "associatedDocTypes",
                new[] { typeof(SaveAndRestoreParametersDocViewModel) });

            builder
                .RegisterType<StatesGroupViewModel>()
                .As<IGroupContentViewModel>()
                .WithParameter("associatedDocTypes", new[] { typeof(DeviceDocBaseViewModel<OE40DeviceModelBase>) })
                .WithParameter("helpId", "OE40.MeasurementStates");

            // Registered twice with different sscType and doc types, once for Ssc2 and once for
            // Ssc1. Resolving all IGroupContentViewModel services yields one group per channel.
            builder
                .RegisterType<SscConfigurationGroupViewModel>()
                .As<IGroupContentViewModel>()
                .WithParameter("sscType", SscType.Ssc2)
                .WithParameter("associatedDocTypes", new[] { typeof(Ssc2DocViewModelBase) })
                .WithParameter("hintTextCollections", OE40DeviceModelBase.CreateHintTextCollectionsForTeachBox())
                .WithParameter("sscHelpIdSet", _helpIdSetForSscGroups);

            builder
                .RegisterType<SscConfigurationGroupViewModel>()
                .As<IGroupContentViewModel>()
                .WithParameter("sscType", SscType.Ssc1)
                .WithParameter("associatedDocTypes", new[] { typeof(Ssc1DocViewModelBase) })
                .WithParameter("hintTextCollections", OE40DeviceModelBase.CreateHintTextCollectionsForTeachBox())
                .WithParameter("sscHelpIdSet", _helpIdSetForSscGroups);

            // This group is tied to the device doc through the Associate helper rather than an
            // associatedDocTypes array.
            builder
                .RegisterType<ConditionDataGroupViewModel>()
                .As<IGroupContentViewModel>()
                .WithAssociatedConditions(
                    Associate.WithDoc<DeviceDocBaseViewModel<OE40DeviceModelBase>>())
                .WithParameter("helpId", "OE40.MeasurementConditionValues");

            builder
                .RegisterType<MeasuringRangeGroupViewModel>()
                .As<IGroupContentViewModel>()
                .WithParameter("associatedDocTypes", new[] { typeof(DataAcquisitionDocViewModelBase) })
                .WithParameter("measurementRangeHelpIdSet", _helpIdSetForMeasurementRange);
        }
    }
}
