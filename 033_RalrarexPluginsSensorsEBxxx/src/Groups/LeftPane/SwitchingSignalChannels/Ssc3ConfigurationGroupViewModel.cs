/*
 * Configures the group for the third switching signal channel, titled with
 * GroupTitles.StandstillMonitor and attached to the channel 3 parametrization and monitoring
 * documents. Its InitializeDeviceGroupComponents gathers the channel's parameters and help ids and
 * combines them with DeviceModel into SscConfigurationGroupArguments. It then hands them to
 * InitializeGroupComponentsWith in the base class.
 */
using Autofac;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc3.Hysteresis;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc3.Misc;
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
    /// The Ssc3 configuration group view model.
    /// </summary>
    [XamlResourcePath(@"/uv.Ralrarex.Plugin.EBxxx;component/Groups/LeftPane/SwitchingSignalChannels/Ssc3ConfigurationGroupView.xaml")]
    public class Ssc3ConfigurationGroupViewModel : SscConfigurationGroupBaseViewModel<EBxxxDeviceModelBase>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Ssc3ConfigurationGroupViewModel" /> class.
        /// </summary>
        /// <param name="deviceModelManager">The device model manager.</param>
        /// <param name="helpTipServiceAllocator">The help tip service allocator.</param>
        public Ssc3ConfigurationGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator)
            : base(deviceModelManager, helpTipServiceAllocator)
        {
        }

        /// <inheritdoc />
        public override string DisplayName => GroupTitles.StandstillMonitor;

        /// <inheritdoc cref="IDocGroupViewModel" />
        public override bool IsGroupAssociatedWith(Common.PluginInterfaces.AddOn.IItemModelContainer item, Common.PluginInterfaces.IDocViewModel doc)
        {
            // Association depends only on the runtime type of doc; item is never read.
            return doc is Ssc3ParametrizationDocViewModel || doc is Ssc3MonitoringDocViewModel;
        }

        /// <inheritdoc />
        protected override void InitializeDeviceGroupComponents()
        {
            // Three members are filled: one hysteresis width, the switch mode and the polarity.
            // There are no set points and no counting direction. These parameters are requested
            // through ISsc3 interfaces, whereas the channel 1 and 2 groups request concrete
            // classes.
            var parameterSet = new ParameterSet
            {
                SscXHysteresisWidthParameter = DeviceModel.GetParameter<ISsc3HysteresisWidthParameter>(),
                SscXSwitchModeParameter = DeviceModel.GetParameter<ISsc3SwitchModeParameter>(),
                SscXPolarityParameter = DeviceModel.GetParameter<ISsc3PolarityParameter>(),
            };
            // Switch-mode and hysteresis help ids are set; this initializer leaves Polarity
            // unassigned.
            var helpIdSet = new Common.SensorPlugin.SscConfiguration.SscHelpIdSet
            {
                SwitchModes = HelpIds.Ssc3SwitchPoints,
                Hysteresis = HelpIds.Ssc3Hysteresis
            };
            // DeviceModel travels with the two sets, so the base class receives the model along
            // with the parameters taken from it.
            var arguments = new SscConfigurationGroupArguments<EBxxxDeviceModelBase>(DeviceModel, parameterSet, helpIdSet);
            InitializeGroupComponentsWith(arguments);
        }
    }
}
