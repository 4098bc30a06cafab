/*
 * Right-pane group with an optional laser on/off toggle and buttons that start and stop the
 * locator. It sits at the bottom of the alternative pane. It appears on chart documents that are
 * not monitoring documents and on the save-and-restore parameters document.
 */
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.ApplicationSpecificProfiles;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Plugins.Sensors.OM60.Docs.Bases;
using Ralrarex.Plugins.Sensors.OM60.Docs.Parametrization.SubDocs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.OM60.Groups.RightPane
{
    public class LocatorGroupViewModel : DeviceGroupBaseViewModel<OM60DeviceModelBase>
    {
        public LocatorGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator)
            : base(deviceModelManager)
        {
            helpTipServiceAllocator.Assign(this, "OM60.Locator");
        }

        /// <inheritdoc cref="IDeviceGroup.DisplayName" />
        public override string DisplayName => GroupTitles.LaserAndLocator;

        /// <inheritdoc cref="IDeviceGroup.SortingIndex" />
        public override int SortingIndex => 0;

        /// <inheritdoc cref="IRightPaneDocGroup.IsOnBottom" />
        public override bool IsOnBottom => true;


        /// <inheritdoc cref="IRightPaneDocGroup.IsOnAlternativePane" />
        public override bool IsOnAlternativePane => true;

        /// <inheritdoc cref="IDeviceGroup.IsGroupAssociatedWith" />
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // Chart documents count only when IsMonitoringDoc is false, so monitoring charts never
            // show this group.
            if (doc is ChartDocViewModelBase chartDoc && !chartDoc.IsMonitoringDoc)
            {
                return true;
            }
            
            // The save-and-restore parameters document also shows the group, even though it is not
            // a chart document.
            if(doc is SaveAndRestoreParametersDocViewModel)
            {
                return true;
            }

            return false;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // GetSignal is called only after HasSignal confirms the signal exists, so models
            // without a laser-state signal still get the locator buttons.
            if (DeviceModel.HasSignal<ILaserStateSignal>())
            {
                AddComponent(new DeviceGroupTextAndToggleSwitchViewModel(DeviceModel.GetSignal<ILaserStateSignal>()));
            }
            // The locator commands are fetched without a presence check, so the device model is
            // expected to provide both.
            AddComponent(new DeviceGroupButtonViewModel("Locator start",
                DeviceModel.GetCommand<LocatorStartCommand>()));
            AddComponent(new DeviceGroupButtonViewModel("Locator stop",
                DeviceModel.GetCommand<LocatorStopCommand>()));
        }
    }
}
