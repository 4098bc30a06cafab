/*
 * Adds Locator start and Locator stop buttons to a group that is placed at the bottom of the
 * alternative pane. The group is offered only for documents that carry the
 * monitoring-or-parametrization flag and are not monitoring documents.
 */
using System.CodeDom.Compiler;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.OE40.Docs;
using Ralrarex.Plugins.Sensors.OE40.Docs.Bases;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.HelpTip.Service;

namespace Ralrarex.Plugins.Sensors.OE40.Groups.RightPane
{
    public class LocatorGroupViewModel : DeviceGroupBaseViewModel<OE40DeviceModelBase>
    {
        #region Construction

        public LocatorGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator) : base(deviceModelManager)
        {
            helpTipServiceAllocator.Assign(this, "OE40.Locator");
        }

        #endregion

        #region Overrides

        public override string DisplayName => GroupTitles.Locator;

        public override int SortingIndex => 0;

        /// <summary>
        /// This property and IsOnAlternativePane are both overridden to true, which sets the
        /// group's placement apart from the left-pane groups.
        /// </summary>
        public override bool IsOnBottom => true;

        public override bool IsOnAlternativePane => true;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // The pattern gives false when doc does not implement
            // IHaveMonitoringOrParametrizationDocFlag, or when IsMonitoringDoc is true. A null doc
            // gives false, so only flagged non-monitoring documents receive the group.
            return doc is IHaveMonitoringOrParametrizationDocFlag docAdditionalInfo && !docAdditionalInfo.IsMonitoringDoc;
        }

        #endregion

        #region Implementation of abstract methods in base class

        protected override void InitializeDeviceGroupComponents()
        {
            // The command types are written fully qualified because their namespace is not
            // imported at the top of the file. Start is added before stop.
            AddComponent(new DeviceGroupButtonViewModel("Locator start", DeviceModel.GetCommand<Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.ApplicationSpecificProfiles.LocatorStartCommand>()));
            AddComponent(new DeviceGroupButtonViewModel("Locator stop", DeviceModel.GetCommand<Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.ApplicationSpecificProfiles.LocatorStopCommand>()));
        }

        #endregion
    }
}
