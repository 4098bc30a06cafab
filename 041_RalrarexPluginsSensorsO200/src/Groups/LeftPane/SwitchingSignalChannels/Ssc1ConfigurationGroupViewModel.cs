/*
 * Builds the configuration group for switching signal channel 1, shown on the channel 1 monitoring
 * and parametrization documents for any item. InitializeDeviceGroupComponents collects the
 * channel's delay, pulse, switch-mode and polarity parameters, its counter-reset command and the
 * teach state into a ParameterSet. It also collects help ids into a HelpIdSet and wraps both, with
 * the DeviceModel, in SscConfigurationGroupArguments. It then fills in optional pieces depending
 * on which teach commands and parameters the device has attached: the teach button actions and
 * texts, set points, background tolerance, hysteresis and teach point offset. Finally it hands the
 * arguments to the base class's InitializeGroupComponentsWith, so every assignment must happen
 * before that last call.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.SscCounters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Dynamic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static1Point.SetPoint1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static1Point.SetPoint2;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static2Point.SetPoint1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Hysteresis;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.PulseDuration;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.ReleaseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.ResponseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachHelper;
namespace Ralrarex.Plugins.Sensors.O200.Groups.LeftPane.SwitchingSignalChannels
{
    using Ralrarex.Common;
    using Ralrarex.Common.Interfaces;
    using Ralrarex.Common.PluginInterfaces;
    using Ralrarex.Common.PluginInterfaces.AddOn;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc;
    using Ralrarex.Common.SensorPlugin.TitleTemplates;
    using Ralrarex.Plugins.Sensors.O200.Docs.Monitoring.SubDocs.SwitchingSignalChannels.SubDocs;
    using Ralrarex.Plugins.Sensors.O200.Docs.Parametrization.SubDocs.SwitchingSignalChannels.SubDocs;
    using Ralrarex.Plugins.Sensors.O200.GroupComponents;
    using Ralrarex.Visuals.HelpTip.Service;
    using Ralrarex.Visuals.SensorPlugin;

    /// <summary>
    /// Represents the figure out the <strong>SSC1</strong> configuration group.
    /// </summary>
    public class Ssc1ConfigurationGroupViewModel : SscConfigurationGroupBaseViewModel<O200DeviceModelBase>
    {
        /// <summary>
        /// Passed to each teach helper created in InitializeDeviceGroupComponents.
        /// </summary>
        private readonly ICoreServices _coreServices;

        /// <summary>
        /// Initializes a new instance of the <see cref="Ssc1ConfigurationGroupViewModel"/> class.
        /// </summary>
        /// <param name="deviceModelManager">A collection of all currently associated <see cref="IDeviceModel"/>s.</param>
        /// <param name="coreServices">A provider for app core operations.</param>
        /// <param name="helpTipServiceAllocator">A provider for the associable <see cref="IHelpTipService"/> instance.</param>
        public Ssc1ConfigurationGroupViewModel(IDeviceModelManager deviceModelManager,
                                               ICoreServices coreServices,
                                               IHelpTipServiceAllocator helpTipServiceAllocator) :
            base(deviceModelManager, helpTipServiceAllocator)
        {
            // The device model manager and help tip allocator go to the base class. Only the core
            // services are kept here.
            _coreServices = coreServices;
        }

        /// <inheritdoc/>
        public override string DisplayName => GroupTitles.SwitchingSignalChannel1;

        /// <inheritdoc/>
        public override
            bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc) =>
            doc is Ssc1MonitoringDocViewModel || doc is Ssc1ParametrizationDocViewModel;

        /// <inheritdoc/>
        protected override void InitializeDeviceGroupComponents()
        {
            // Entries read here are fetched without attach checks. The optional ones are assigned
            // further down, after this set has been given to the group arguments.
            var parameterSet = new ParameterSet
            {
                SscXReleaseDelayParameter = DeviceModel.GetParameter<Ssc1ReleaseDelayParameter>(),
                SscXResponseDelayParameter = DeviceModel.GetParameter<Ssc1ResponseDelayParameter>(),
                SscXPulseDurationParameter = DeviceModel.GetParameter<Ssc1PulseDurationParameter>(),
                SscXSwitchModeParameter = DeviceModel.GetParameter<Ssc1SwitchModeParameter>(),
                SscXPolarityParameter = DeviceModel.GetParameter<Ssc1PolarityParameter>(),
                SscXCounterResetCommand = DeviceModel.GetCommand<Ssc1CounterResetCommand>(),
                TeachStateParameter = DeviceModel.GetParameter<ITeachStateParameter>()
            };

            // Hysteresis is left unset here and is filled below only when the hysteresis parameter
            // is attached.
            var helpIdSet = new Common.SensorPlugin.DeviceLayer.DeviceModel.SscConfiguration.HelpIdSet
            {
                SwitchModes = "O200.SwitchingModes",
                Polarity = "O200.Polarity",
                TimeFilter = "O200.TimeFilter"
            };

            // Built before the optional blocks below, which then set properties on this object and
            // on the parameterSet and helpIdSet it was given.
            var groupArguments = new SscConfigurationGroupArguments<O200DeviceModelBase>(DeviceModel, parameterSet, helpIdSet);

            // The null-forgiving Title reads rely on this attach check having passed.
            if (DeviceModel.IsCommandAttached<StaticTeachSetPoint1Command>())
            {
                // Teach-Points by IO-Link
                var sscSetPoint1TeachHelper = new SscSetPointTeachHelper<O200DeviceModelBase>(
                    DeviceModel,
                    TeachChannelSelectionParameter.States.Channel1,
                    _coreServices);

                // The lambda fetches the command again when the button runs, not at construction
                // time.
                groupArguments.StaticTeachSp1Action =
                    () => sscSetPoint1TeachHelper.TryTeachSetPointStatic(DeviceModel.GetCommand<StaticTeachSetPoint1Command>());
                groupArguments.TextButtonSetPointStatic =
                    DeviceModel.GetCommand<StaticTeachSetPoint1Command>()!.Title;
                groupArguments.TextButtonSetPoint1Static =
                    DeviceModel.GetCommand<StaticTeachSetPoint1Command>()!.Title;
            }

            // The teach helper is bound to the Channel1 state of the teach channel selection
            // parameter.
            if (DeviceModel.IsCommandAttached<StaticTeachSetPoint2Command>())
            {
                // Teach-Points by IO-Link
                var sscSetPoint1TeachHelper = new SscSetPointTeachHelper<O200DeviceModelBase>(
                    DeviceModel,
                    TeachChannelSelectionParameter.States.Channel1,
                    _coreServices);

                groupArguments.StaticTeachSp2Action =
                    () => sscSetPoint1TeachHelper.TryTeachSetPointStatic(DeviceModel.GetCommand<StaticTeachSetPoint2Command>());
                groupArguments.TextButtonSetPoint2Static = DeviceModel.GetCommand<StaticTeachSetPoint2Command>()!.Title;
            }

            // Two-point teach actions are offered only when both the TP1 and TP2 commands are
            // attached. If either is missing, neither action is set.
            if (DeviceModel.IsCommandAttached<TeachSp1Tp1Command>() &&
                DeviceModel.IsCommandAttached<TeachSp1Tp2Command>())
            {
                // Teach-Points by digital-input
                var twoPointTeachHelper = new TwoPointTeachHelper(_coreServices,
                    DeviceModel.GetParameter<ITeachStateParameter>(), DeviceModel.GetCommand<ApplyTeachCommand>());

                groupArguments.TeachSetPoint1Tp1Action =
                    () => twoPointTeachHelper.TryTeachTwoPoint1(DeviceModel.GetCommand<TeachSp1Tp1Command>());
                groupArguments.TeachSetPoint1Tp2Action =
                    () => twoPointTeachHelper.TryTeachTwoPoint2(DeviceModel.GetCommand<TeachSp1Tp2Command>());
            }

            // The start action resolves IDynamicTeachStartCommand only when it is invoked.
            if (DeviceModel.IsCommandAttached<IDynamicTeachStartCommand>())
            {
                // Teach-Points by digital-input
                var sscSetPoint1Tp2TeachHelper = new SscSetPointTeachHelper<O200DeviceModelBase>(
                    DeviceModel,
                    TeachChannelSelectionParameter.States.Channel1,
                    _coreServices);

                groupArguments.DynamicTeachStartAction =
                    () => sscSetPoint1Tp2TeachHelper.TryStartDynamicTeach(
                        DeviceModel.GetCommand<IDynamicTeachStartCommand>());

                // This block runs after the static teach blocks, so these fixed texts replace the
                // command titles set there. For example, a device with StaticTeachSetPoint1Command
                // and a dynamic start command shows "Teach SP1 static" rather than that command's
                // Title.
                groupArguments.TextButtonSetPointStatic = "Teach SP1 static";
                groupArguments.TextButtonSetPoint1Static = "Teach SP1 static";
                groupArguments.TextButtonSetPoint2Static = "Teach SP2 static";
            }

            // The stop action is set independently of the start action, so a device may have one
            // without the other.
            if (DeviceModel.IsCommandAttached<IDynamicTeachStopCommand>())
            {
                // Teach-Points by digital-input
                var sscSetPoint1Tp2TeachHelper = new SscSetPointTeachHelper<O200DeviceModelBase>(
                    DeviceModel,
                    TeachChannelSelectionParameter.States.Channel1,
                    _coreServices);

                groupArguments.DynamicTeachStopAction =
                    () => sscSetPoint1Tp2TeachHelper.TryStopDynamicTeach(
                        DeviceModel.GetCommand<IDynamicTeachStopCommand>());
            }

            // The alternative switch point text is taken from the model only together with the set
            // point 1 parameter.
            if (DeviceModel.IsParameterAttached<Ssc1SetPoint1Parameter>())
            {
                parameterSet.SscXSetPoint1Parameter = DeviceModel.GetParameter<Ssc1SetPoint1Parameter>();
                groupArguments.AlternativeSwitchPoint1Text = DeviceModel.AlternativeSetPoint1Text;
            }

            if (DeviceModel.IsParameterAttached<Ssc1SetPoint2Parameter>())
            {
                parameterSet.SscXSetPoint2Parameter = DeviceModel.GetParameter<Ssc1SetPoint2Parameter>();
            }

            if (DeviceModel.IsParameterAttached<IBackGroundToleranceParameter>())
            {
                parameterSet.BackGroundToleranceParameter = DeviceModel.GetParameter<BackGroundToleranceParameter>();
            }

            // The hysteresis help id is set only with its parameter, so the help entry appears
            // only when hysteresis is configurable.
            if (DeviceModel.IsParameterAttached<Ssc1HysteresisAlignmentModeParameter>())
            {
                parameterSet.SscXHysteresisParameter = DeviceModel.GetParameter<Ssc1HysteresisAlignmentModeParameter>();
                helpIdSet.Hysteresis = "O200.Hysteresis";
            }

            if (DeviceModel.IsParameterAttached<ITeachPointOffsetParameter>())
            {
                parameterSet.TeachPointOffsetParameter = DeviceModel.GetParameter<ITeachPointOffsetParameter>();
            }

            // Must stay last, so the arguments passed on include every optional action, text and
            // parameter assigned above.
            InitializeGroupComponentsWith(groupArguments);
        }
    }
}
