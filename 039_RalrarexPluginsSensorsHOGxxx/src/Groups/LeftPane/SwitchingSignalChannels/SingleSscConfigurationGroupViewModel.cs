/*
 * Left-pane group for a device with a single switching signal channel, which inherits all of the
 * Ssc1 group's device setup but shows a different title and is tied to different documents.
 */
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Plugins.Sensors.HOGxxx.Docs.Monitoring.SubDocs;
using Ralrarex.Plugins.Sensors.HOGxxx.Docs.Parametrization.SubDocs;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Groups.LeftPane.SwitchingSignalChannels
{
    public class SingleSscConfigurationGroupViewModel : Ssc1ConfigurationGroupViewModel
    {
        public SingleSscConfigurationGroupViewModel(
            Common.SensorPlugin.DeviceLayer.DeviceModel.IDeviceModelManager deviceModelManager,
            IHelpTipServiceAllocator helpTipServiceAllocator)
            : base(deviceModelManager, helpTipServiceAllocator)
        {
        }

        public override string DisplayName => GroupTitles.Switch;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // Replaces the inherited check rather than extending it, so Ssc1 parametrization and
            // monitoring documents do not select this group; only the two single-channel document
            // types do.
            return doc is SingleSscParametrizationDocViewModel || doc is SingleSscMonitoringDocViewModel;
        }
    }
}
