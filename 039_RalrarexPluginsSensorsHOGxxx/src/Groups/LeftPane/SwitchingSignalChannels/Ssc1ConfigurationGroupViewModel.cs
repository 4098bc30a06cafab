/*
 * Left-pane configuration group for switching signal channel 1 of a HOGxxx device. The base class
 * supplies the device model. This class decides which documents show the group, and it builds the
 * group's components from the channel-1 state parameter. Component setup stops early when the
 * device's switch count is zero.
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
    public class Ssc1ConfigurationGroupViewModel : SscConfigurationGroupBaseViewModel<HOGxxxDeviceModelBase>
    {
        public Ssc1ConfigurationGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator) 
            : base(deviceModelManager, helpTipServiceAllocator)
        {
        }

        public override string DisplayName => GroupTitles.SwitchingSignalChannel1Shortform;

        /// <summary>
        /// Matching uses only the document's type; the item argument is not read.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return  doc is Ssc1ParametrizationDocViewModel
                    || doc is Ssc1MonitoringDocViewModel;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // With a switch count of zero, the method returns before reading the state parameter
            // or building anything; any nonzero count, such as 1, continues.
            if(DeviceModel.GetParameter<SwitchCountParameter>().Value == 0) return;

            var ssc1StateParameter = DeviceModel.GetParameter<HogSsc1StateParameter>();
            // Pairs the device model with the channel-1 state parameter, which is the only
            // channel-specific input handed to the shared setup.
            var ssc1GroupArgs = new SscConfigurationGroupArguments<HOGxxxDeviceModelBase>(DeviceModel, ssc1StateParameter);
            InitializeGroupComponentsWith(ssc1GroupArgs);
        }
    }
}
