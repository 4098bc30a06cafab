/*
 * Left-pane configuration group for switching signal channel 2 of a HOGxxx device. Its structure
 * matches the channel-1 group: the inherited base provides the device model, this class chooses
 * which documents display the group, and it builds components from the channel-2 state parameter.
 * Setup is skipped when the switch count is zero.
 */
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.HOGxxx.Docs.Monitoring.SubDocs.SwitchingSignalChannels.SubDocs;
using Ralrarex.Plugins.Sensors.HOGxxx.Docs.Parametrization.SubDocs.SwitchingSignalChannels.SubDocs;
using Ralrarex.Plugins.Sensors.HOGxxx.GroupComponents;
using Ralrarex.Plugins.Sensors.HOGxxx.Parameters;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Groups.LeftPane.SwitchingSignalChannels
{
    public class Ssc2ConfigurationGroupViewModel : SscConfigurationGroupBaseViewModel<HOGxxxDeviceModelBase>
    {
        public Ssc2ConfigurationGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator) 
            : base(deviceModelManager, helpTipServiceAllocator)
        {
        }

        public override string DisplayName => GroupTitles.SwitchingSignalChannel2Shortform;

        /// <summary>
        /// Only the channel-2 parametrization and monitoring document types match; the item is not
        /// used.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return  doc is Ssc2ParametrizationDocViewModel
                    || doc is Ssc2MonitoringDocViewModel;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // The guard checks only whether the count is zero, not whether it reaches 2, so a
            // count of 1 still goes on to build channel-2 components.
            if(DeviceModel.GetParameter<SwitchCountParameter>().Value == 0) return;

            var ssc2StateParameter = DeviceModel.GetParameter<HogSsc2StateParameter>();
            // The channel-2 state parameter is what makes this group differ from the other channel
            // groups that share the same base setup.
            var ssc2GroupArgs = new SscConfigurationGroupArguments<HOGxxxDeviceModelBase>(DeviceModel, ssc2StateParameter);
            InitializeGroupComponentsWith(ssc2GroupArgs);
        }
    }
}
