/*
 * Defines the left-pane group for the first switch on IO-Link sensors. It sets the switch, title
 * and sort position, and claims only the Switch1 parametrization and monitoring documents, leaving
 * component building to the shared base.
 */
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.CleverLevel.Docs.Monitoring.SubDocs.Switch.SubDocs;
using Ralrarex.Plugins.Sensors.CleverLevel.Docs.Parametrization.SubDocs.Switch.SubDocs;
using Caliburn.Micro;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Plugins.Sensors.CleverLevel.TypeDefinition;
using Ralrarex.Plugins.Sensors.CleverLevel.Help;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Groups.LeftPane.IOLink
{
    public class Switch1IolGroupViewModel : SwitchIolGroupViewModelBase
    {
        public Switch1IolGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator, IWindowManager windowManager)
            : base(deviceModelManager, helpTipServiceAllocator, windowManager)
        {
        }

        /// <summary>
        /// Selects which switch the shared base class works on; Switch2IolGroupViewModel returns
        /// Switch2 here.
        /// </summary>
        protected override Switches SwitchType => Switches.Switch1;

        public override string DisplayName => GroupTitles.Switch1;
        /// <summary>
        /// Index 0 places this group before the Switch2 group, which uses 1.
        /// </summary>
        public override int SortingIndex => 0;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // Both conditions must hold: an IO-Link sensor item opened in one of the two Switch1
            // documents.
            return item.ItemModel is IIoLinkSensor &&
                doc is Switch1ParametrizationDocViewModel or Switch1MonitoringDocViewModel;
        }
    }
}
