/*
 * Builds the configuration group for switching signal channel 4, shown on any document derived
 * from Ssc4DocViewModelBase whatever the item. InitializeDeviceGroupComponents gathers the
 * channel's delay, pulse, switch-mode, polarity, source-selection and auto-reset parameters and
 * its counter-reset command into a ParameterSet. It adds fixed help ids, wraps both with the
 * DeviceModel in SscConfigurationGroupArguments, and adds set points 1 and 2 only when attached.
 * It offers no teach actions, unlike the channel 1 group, and passes the arguments to the base
 * class's InitializeGroupComponentsWith.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.SscCounters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.ReleaseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.ResponseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.SetPoints;
namespace Ralrarex.Plugins.Sensors.O200.Groups.LeftPane.SwitchingSignalChannels
{
    using Ralrarex.Common.PluginInterfaces;
    using Ralrarex.Common.PluginInterfaces.AddOn;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc.TimeFilter.Ssc4;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc4;
    using Ralrarex.Common.SensorPlugin.TitleTemplates;
    using Ralrarex.Plugins.Sensors.O200.Docs.Bases.SwitchingSignalChannels;
    using Ralrarex.Plugins.Sensors.O200.GroupComponents;
    using Ralrarex.Visuals.HelpTip.Service;
    using Ralrarex.Visuals.SensorPlugin;

    /// <summary>
    /// Represents the figure out the <strong>SSC4</strong> configuration group.
    /// </summary>
    public class Ssc4ConfigurationGroupViewModel : SscConfigurationGroupBaseViewModel<O200DeviceModelBase>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Ssc4ConfigurationGroupViewModel"/> class.
        /// </summary>
        /// <param name="deviceModelManager">A collection of all currently associated <see cref="IDeviceModel"/>s.</param>
        /// <param name="helpTipServiceAllocator">A provider for the associable <see cref="IHelpTipService"/> instance.</param>
        public Ssc4ConfigurationGroupViewModel(
            IDeviceModelManager deviceModelManager,
            IHelpTipServiceAllocator helpTipServiceAllocator) :
            base(deviceModelManager, helpTipServiceAllocator)
        {
        }

        /// <inheritdoc/>
        public override string DisplayName => GroupTitles.SwitchingSignalChannel4;

        /// <inheritdoc/>
        public override bool IsGroupAssociatedWith(
            IItemModelContainer item,
            IDocViewModel doc) =>
            doc is Ssc4DocViewModelBase;

        /// <inheritdoc/>
        protected override void InitializeDeviceGroupComponents()
        {
            // Besides the fields common to the channel groups, this set carries the channel 4
            // source selection and auto-reset mode parameters. These entries are read without
            // attach checks.
            var parameterSet = new ParameterSet
            {
                SscXReleaseDelayParameter = DeviceModel.GetParameter<Ssc4ReleaseDelayParameter>(),
                SscXResponseDelayParameter = DeviceModel.GetParameter<Ssc4ResponseDelayParameter>(),
                SscXPulseDurationParameter = DeviceModel.GetParameter<Ssc4PulseDurationParameter>(),
                SscXSwitchModeParameter = DeviceModel.GetParameter<Ssc4SwitchModeParameter>(),
                SscXPolarityParameter = DeviceModel.GetParameter<Ssc4PolarityParameter>(),
                Ssc4SourceSelectionParameter = DeviceModel.GetParameter<Ssc4SourceSelectionParameter>(),
                Ssc4AutoResetModeParameter = DeviceModel.GetParameter<Ssc4AutoResetModeParameter>(),
                SscXCounterResetCommand = DeviceModel.GetCommand<Ssc4CounterResetCommand>()
            };

            // No hysteresis help id is given, because this group never sets a hysteresis
            // parameter.
            var helpIdSet = new Common.SensorPlugin.DeviceLayer.DeviceModel.SscConfiguration.HelpIdSet
            {
                SwitchModes = "O200.SwitchingModes",
                Polarity = "O200.Polarity",
                TimeFilter = "O200.TimeFilter"
            };

            // Created before the set points are assigned. The two blocks below write into the
            // parameterSet already passed here.
            var groupArguments = new SscConfigurationGroupArguments<O200DeviceModelBase>(DeviceModel, parameterSet, helpIdSet);

            // Each set point is assigned only if attached. A device with just set point 1 leaves
            // SscXSetPoint2Parameter unset.
            if (DeviceModel.IsParameterAttached<Ssc4SetPoint1Parameter>())
            {
                var ssc4SetPoint1Parameter = DeviceModel.GetParameter<Ssc4SetPoint1Parameter>();
                parameterSet.SscXSetPoint1Parameter = ssc4SetPoint1Parameter;
            }

            if (DeviceModel.IsParameterAttached<Ssc4SetPoint2Parameter>())
            {
                var ssc4SetPoint2Parameter = DeviceModel.GetParameter<Ssc4SetPoint2Parameter>();
                parameterSet.SscXSetPoint2Parameter = ssc4SetPoint2Parameter;
            }

            // Called last, so the set points assigned above are in the set passed on.
            InitializeGroupComponentsWith(groupArguments);
        }
    }
}
