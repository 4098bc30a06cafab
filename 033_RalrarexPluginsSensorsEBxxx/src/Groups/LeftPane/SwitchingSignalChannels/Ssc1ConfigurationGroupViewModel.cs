/*
 * Configures the group for the first switching signal channel, titled with
 * GroupTitles.SpeedMonitor and tied to the channel 1 parametrization and monitoring documents.
 * InitializeDeviceGroupComponents collects the channel's parameters from the device model into a
 * ParameterSet and pairs them with the channel's help ids. It wraps both, together with
 * DeviceModel, in an SscConfigurationGroupArguments and hands that to the base class through
 * InitializeGroupComponentsWith. Because the property names are channel-neutral (SscX), the same
 * ParameterSet and argument types serve every channel, and each subclass fills only the members
 * its channel has.
 */
using Autofac;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Hysteresis;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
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
    /// The Ssc1 configuration group view model.
    /// </summary>
    [XamlResourcePath(@"/uv.Ralrarex.Plugin.EBxxx;component/Groups/LeftPane/SwitchingSignalChannels/Ssc1ConfigurationGroupView.xaml")]
    public class Ssc1ConfigurationGroupViewModel : SscConfigurationGroupBaseViewModel<EBxxxDeviceModelBase>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Ssc1ConfigurationGroupViewModel" /> class.
        /// </summary>
        /// <param name="deviceModelManager">The device model manager.</param>
        /// <param name="helpTipServiceAllocator">The help tip service allocator.</param>
        public Ssc1ConfigurationGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator)
            : base(deviceModelManager, helpTipServiceAllocator)
        {
        }

        /// <inheritdoc />
        public override string DisplayName => GroupTitles.SpeedMonitor;

        /// <inheritdoc cref="IDocGroupViewModel" />
        public override bool IsGroupAssociatedWith(Common.PluginInterfaces.AddOn.IItemModelContainer item, Common.PluginInterfaces.IDocViewModel doc)
        {
            // Only the document type matters; item is unused, and a null doc gives false.
            return doc is Ssc1ParametrizationDocViewModel || doc is Ssc1MonitoringDocViewModel;
        }

        /// <inheritdoc />
        protected override void InitializeDeviceGroupComponents()
        {
            // This channel fills six members: two set points, a hysteresis width for each set
            // point, the switch mode and the polarity. All six are looked up by their concrete
            // Ssc1 classes.
            var parameterSet = new ParameterSet
            {
                SscXSetPoint1Parameter = DeviceModel.GetParameter<Ssc1SetPoint1Parameter>(),
                SscXSetPoint2Parameter = DeviceModel.GetParameter<Ssc1SetPoint2Parameter>(),
                SscXHysteresisSp1WidthParameter = DeviceModel.GetParameter<Ssc1HysteresisSp1WidthParameter>(),
                SscXHysteresisSp2WidthParameter = DeviceModel.GetParameter<Ssc1HysteresisSp2WidthParameter>(),
                SscXSwitchModeParameter = DeviceModel.GetParameter<Ssc1SwitchModeParameter>(),
                SscXPolarityParameter = DeviceModel.GetParameter<Ssc1PolarityParameter>(),
            };
            // Three help topics are given, one each for switch modes, polarity and hysteresis.
            var helpIdSet = new Common.SensorPlugin.SscConfiguration.SscHelpIdSet
            {
                SwitchModes = HelpIds.Ssc1SwitchPoints,
                Polarity = HelpIds.Ssc1Logic,
                Hysteresis = HelpIds.Ssc1Hysteresis
            };
            // DeviceModel is passed in addition to the two sets, so the arguments carry the model
            // the parameters were read from.
            var arguments = new SscConfigurationGroupArguments<EBxxxDeviceModelBase>(DeviceModel, parameterSet, helpIdSet);
            InitializeGroupComponentsWith(arguments);
        }
    }
}
