/*
 * Configures the group for the second switching signal channel, titled with
 * GroupTitles.DirectionMonitor and tied to the channel 2 parametrization and monitoring documents.
 * InitializeDeviceGroupComponents follows the same sequence as the other channel groups. It reads
 * the channel's parameters from DeviceModel into a ParameterSet and builds an SscHelpIdSet. It
 * then bundles both with DeviceModel into SscConfigurationGroupArguments and passes them to
 * InitializeGroupComponentsWith.
 */
using Autofac;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Hysteresis;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.SetPoints;
using Ralrarex.Plugins.Sensors.EBxxx.Docs.Monitoring.SubDocs.SwitchingSignalChannels.SubDocs;
using Ralrarex.Plugins.Sensors.EBxxx.Docs.Parametrization.SubDocs.SwitchingSignalChannels.SubDocs;
using Ralrarex.Plugins.Sensors.EBxxx.GroupComponents;
using Ralrarex.Plugins.Sensors.EBxxx.Help;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using System.Windows;

namespace Ralrarex.Plugins.Sensors.EBxxx.Groups.LeftPane.SwitchingSignalChannels
{
    /// <summary>
    /// The Ssc2 configuration group view model.
    /// </summary>
    [XamlResourcePath(@"/uv.Ralrarex.Plugin.EBxxx;component/Groups/LeftPane/SwitchingSignalChannels/Ssc2ConfigurationGroupView.xaml")]
    public class Ssc2ConfigurationGroupViewModel : SscConfigurationGroupBaseViewModel<EBxxxDeviceModelBase>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Ssc2ConfigurationGroupViewModel" /> class.
        /// </summary>
        /// <param name="deviceModelManager">The device model manager.</param>
        /// <param name="helpTipServiceAllocator">The help tip service allocator.</param>
        public Ssc2ConfigurationGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator)
            : base(deviceModelManager, helpTipServiceAllocator)
        {
        }

        /// <inheritdoc />
        public override string DisplayName => GroupTitles.DirectionMonitor;

        /// <inheritdoc cref="IDocGroupViewModel" />
        public override bool IsGroupAssociatedWith(Common.PluginInterfaces.AddOn.IItemModelContainer item, Common.PluginInterfaces.IDocViewModel doc)
        {
            // The item argument plays no part, and a null doc fails both type tests and returns
            // false.
            return doc is Ssc2ParametrizationDocViewModel || doc is Ssc2MonitoringDocViewModel;
        }

        /// <inheritdoc />
        protected override void InitializeDeviceGroupComponents()
        {
            // Unlike channel 1, no set points are filled. This channel supplies a counting
            // direction and a single hysteresis width instead, plus switch mode and polarity. The
            // set-point members are left unassigned by this initializer.
            var parameterSet = new ParameterSet
            {
                SscXCountingDirectionParameter = DeviceModel.GetParameter<Ssc2CountingDirectionParameter>(),
                SscXHysteresisWidthParameter = DeviceModel.GetParameter<Ssc2HysteresisWidthParameter>(),
                SscXSwitchModeParameter = DeviceModel.GetParameter<Ssc2SwitchModeParameter>(),
                SscXPolarityParameter = DeviceModel.GetParameter<Ssc2PolarityParameter>(),
            };
            // Only the switch-mode and hysteresis help ids are set; this initializer leaves the
            // Polarity help id unassigned.
            var helpIdSet = new Common.SensorPlugin.SscConfiguration.SscHelpIdSet
            {
                SwitchModes = HelpIds.Ssc2SwitchPoints,
                Hysteresis = HelpIds.Ssc2Hysteresis
            };
            // The arguments are built only after both sets exist, since the constructor takes them
            // as inputs.
            var arguments = new SscConfigurationGroupArguments<EBxxxDeviceModelBase>(DeviceModel, parameterSet, helpIdSet);
            InitializeGroupComponentsWith(arguments);
        }
    }
}
