/*
 * Left-pane configuration group for switching signal channel 3 of a HOGxxx device. Like the
 * channel-1 and channel-2 groups, it gets the device model from the base class, and it limits its
 * appearance to the channel-3 documents. It builds components from the channel-3 state parameter
 * unless the device's switch count is zero.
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
    public class Ssc3ConfigurationGroupViewModel : SscConfigurationGroupBaseViewModel<HOGxxxDeviceModelBase>
    {
        public Ssc3ConfigurationGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator) : base(deviceModelManager, helpTipServiceAllocator)
        {
        }

        public override string DisplayName => GroupTitles.SwitchingSignalChannel3Shortform;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // Matching is by document type alone; other channels' documents never select this
            // group.
            return  doc is Ssc3ParametrizationDocViewModel 
                    || doc is Ssc3MonitoringDocViewModel;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // A zero switch count returns before anything is built; any nonzero count, such as 1
            // or 2, passes this check, because only zero is tested.
            if(DeviceModel.GetParameter<SwitchCountParameter>().Value == 0) return;

            var ssc3StateParameter = DeviceModel.GetParameter<HogSsc3StateParameter>();
            var ssc3GroupArgs = new SscConfigurationGroupArguments<HOGxxxDeviceModelBase>(DeviceModel, ssc3StateParameter);
            // The arguments bundle the device model with the channel-3 state parameter for the
            // inherited component setup.
            InitializeGroupComponentsWith(ssc3GroupArgs);
        }
    }
}
