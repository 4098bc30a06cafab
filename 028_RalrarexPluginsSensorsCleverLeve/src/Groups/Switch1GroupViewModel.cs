/*
 * Defines the group for the first switch. It fixes the switch type, the title and a sorting index
 * of zero, and leaves building every section to the shared base class, which uses the switch type
 * to pick the Switch1 device parameters.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.CleverLevel.Docs.Monitoring.SubDocs.Switch.SubDocs;
using Ralrarex.Plugins.Sensors.CleverLevel.Docs.Parametrization.SubDocs.Switch.SubDocs;
using Ralrarex.Plugins.Sensors.CleverLevel.TypeDefinition;
using Ralrarex.Visuals.HelpTip.Service;
using Caliburn.Micro;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Visuals.SensorPlugin.Groups;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Groups
{
    public class Switch1GroupViewModel : SwitchGroupViewModelBase
    {
        public Switch1GroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator, IWindowManager windowManager) : base(deviceModelManager, helpTipServiceAllocator, windowManager) { }

        protected override Switches SwitchType => Switches.Switch1;
        public override string DisplayName => GroupTitles.Switch1;
        public override int SortingIndex => 0;

        /// <summary>
        /// Claims only the Switch1 parametrization and monitoring documents. The item argument is
        /// not consulted.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is Switch1ParametrizationDocViewModel ||
                   doc is Switch1MonitoringDocViewModel;
        }
    }
}
