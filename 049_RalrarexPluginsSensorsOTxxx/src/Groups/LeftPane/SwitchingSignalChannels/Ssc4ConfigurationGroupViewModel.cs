/*
 * Builds the configuration group for switching signal channel 4 and shows it only in Ssc4
 * documents. The class supplies just the channel-4 pieces: it looks up the Ssc4 parameters and
 * counter reset command on the device model and collects them into a ParameterSet. It pairs them
 * with a HelpIdSet and wraps both, together with the device model, in one arguments object.
 * Building the sections and controls from that object is left to the shared base class through
 * InitializeGroupComponentsWith.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc.TimeFilter.Ssc4;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc4;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.SscConfiguration;
using Ralrarex.Common.SensorPlugin.TitleTemplates;
using Ralrarex.Plugins.Sensors.OTxxx.Docs.Bases.SwitchingSignalChannels;
using Ralrarex.Plugins.Sensors.OTxxx.GroupComponents;
using Ralrarex.Plugins.Sensors.OTxxx.Help;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.SscCounters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.ReleaseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.ResponseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.SetPoints;
using Ralrarex.Visuals.UserControls.ViewModels;
using ParameterSet = Ralrarex.Plugins.Sensors.OTxxx.GroupComponents.ParameterSet;
using Ssc4PolarityParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.Misc.Ssc4PolarityParameter;

namespace Ralrarex.Plugins.Sensors.OTxxx.Groups.LeftPane.SwitchingSignalChannels
{
    /// <summary>
    /// Both injected services go straight to the base, and no SortingIndex override is made here,
    /// so the group's position comes from the base class.
    /// </summary>
    public class Ssc4ConfigurationGroupViewModel : SscConfigurationGroupBaseViewModel<OTxxxDeviceModelBase>
    {
        /// <summary>
        ///     Creates a new instance of <see cref="Ssc4ConfigurationGroupViewModel" />.
        /// </summary>
        /// <param name="deviceModelManager">A device model manager.</param>
        /// <param name="helpTipServiceAllocator">A help tip service allocator.</param>
        public Ssc4ConfigurationGroupViewModel(IDeviceModelManager deviceModelManager,
            IHelpTipServiceAllocator helpTipServiceAllocator)
            : base(deviceModelManager, helpTipServiceAllocator)
        {
        }

        /// <summary>
        ///     The name of the constrained group used for UI presentation.
        /// </summary>
        public override string DisplayName => GroupTitles.SwitchingSignalChannel4;

        /// <summary>
        ///     Determines if this <see cref="IGroupViewModel" /> should be attached to the <see cref="doc" />.
        /// </summary>
        /// <param name="item">A selected item viewmodel.</param>
        /// <param name="doc">A current active doc.</param>
        /// <returns>Is a doc associated with the group.</returns>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // Only the doc type is checked and the item is ignored, so any selected device viewed
            // in an Ssc4 doc gets this group.
            return doc is Ssc4DocViewModelBase;
        }

        /// <summary>
        ///     Initializes the group components.
        /// </summary>
        protected override void InitializeDeviceGroupComponents()
        {
            // The generic SscX properties let one base builder serve every channel; each is filled
            // here with its channel-4 variant. Source selection and auto-reset mode go into
            // properties named for channel 4 itself. The lookups run at initialization time
            // because they need DeviceModel.
            var parameterSet = new ParameterSet
            {
                SscXSetPoint1Parameter = DeviceModel.GetParameter<Ssc4SetPoint1Parameter>(),
                SscXSetPoint2Parameter = DeviceModel.GetParameter<Ssc4SetPoint2Parameter>(),
                SscXSwitchModeParameter = DeviceModel.GetParameter<Ssc4SwitchModeParameter>(),
                SscXReleaseDelayParameter = DeviceModel.GetParameter<Ssc4ReleaseDelayParameter>(),
                SscXResponseDelayParameter = DeviceModel.GetParameter<Ssc4ResponseDelayParameter>(),
                SscXPulseDurationParameter = DeviceModel.GetParameter<Ssc4PulseDurationParameter>(),
                SscXPulseDurationModeParameter = DeviceModel.GetParameter<Ssc4PulseDurationModeParameter>(),
                SscXPolarityParameter = DeviceModel.GetParameter<Ssc4PolarityParameter>(),
                Ssc4SourceSelectionParameter = DeviceModel.GetParameter<Ssc4SourceSelectionParameter>(),
                Ssc4AutoResetModeParameter = DeviceModel.GetParameter<Ssc4AutoResetModeParameter>(),
                SscXCounterResetCommand = DeviceModel.GetCommand<Ssc4CounterResetCommand>()
            };
            // None of these help ids carries a channel number, so the help topics here do not
            // depend on the channel.
            var helpIdSet = new HelpIdSet
            {
                SwitchModes = HelpIds.SwitchModes,
                Polarity = HelpIds.Polarity,
                TimeFilter = HelpIds.TimeFilter,
                Hysteresis = HelpIds.Hysteresis
            };
            // The GroupComponents qualifier selects the plugin's own arguments type, which bundles
            // the device model, parameters and help ids into one value for the base.
            var arguments = new GroupComponents.SscConfigurationGroupArguments<OTxxxDeviceModelBase>(DeviceModel, parameterSet,
                helpIdSet);
            // This must come last, because the sets are handed over as already filled; any
            // parameter added after this call would not reach the base.
            InitializeGroupComponentsWith(arguments);
        }
    }
}
