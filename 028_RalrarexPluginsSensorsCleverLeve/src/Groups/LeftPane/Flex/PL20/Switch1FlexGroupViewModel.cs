/*
 * Defines the left-pane group for the first switch of the CleverLevelFlexDeviceModel0x0BC0 flex
 * device. Construction services pass straight to SwitchFlexGroupViewModelBase, and the SwitchType
 * override supplies Switch1. The class itself only decides when the group applies: a matching flex
 * sensor shown with one of the two switch 1 documents.
 */
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.CleverLevel.Docs.Monitoring.SubDocs.Switch.SubDocs;
using Ralrarex.Plugins.Sensors.CleverLevel.TypeDefinition;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Groups.LeftPane.Flex.PL20
{        
    public class Switch1FlexGroupViewModel : SwitchFlexGroupViewModelBase
    {
        public Switch1FlexGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator, Caliburn.Micro.IWindowManager windowManager)
            : base(deviceModelManager, helpTipServiceAllocator, windowManager)
        {
        }

        /// <summary>
        /// This value and the document check below are what set this group apart from
        /// Switch2FlexGroupViewModel, which returns Switch2.
        /// </summary>
        protected override Ralrarex.Plugins.Sensors.CleverLevel.TypeDefinition.Switches SwitchType => Switches.Switch1;
        public override string DisplayName => GroupTitles.Switch1;
        public override int SortingIndex => 0;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // Null or non-flex items fail the pattern and are rejected before the device model
            // lookup runs.
            if (!(item.ItemModel is IFlexSensor itemModel))
                return false;

            if (DeviceModelManager.GetDeviceModelFor(itemModel) is not CleverLevelFlexDeviceModel0x0BC0)
                return false;

            // Both the parametrization and the monitoring document for switch 1 match, so the
            // group appears beside either view. Switch 2 documents give false.
            return (doc is Docs.Parametrization.SubDocs.Switch.SubDocs.Switch1ParametrizationDocViewModel || 
                    doc is Switch1MonitoringDocViewModel) ? true : false;
        }
    }
}
