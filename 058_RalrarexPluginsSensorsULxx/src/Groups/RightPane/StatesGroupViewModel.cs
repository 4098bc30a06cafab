/*
 * Builds a read-only status group for the alternative pane that shows two device signals as
 * coloured indicators. The constructor registers the "ULxx.MeasurementStates" help tip for this
 * instance. InitializeDeviceGroupComponents binds one indicator to the switching-output signal and
 * one to the stability signal. Each indicator then gets a table that maps the signal values 0 and
 * 1 to a colour.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Plugins.Sensors.ULxx.DeviceModel.Device101015;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.UserControls;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Common.SensorPlugin.TitleTemplates;

namespace Ralrarex.Plugins.Sensors.ULxx.Groups.RightPane
{
    public class StatesGroupViewModel : DeviceGroupBaseViewModel<ULxxDeviceModel101015>
    {
        public StatesGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator)
            : base(deviceModelManager)
        {
            // Registers the help key against this instance in the constructor, before any
            // components are built.
            helpTipServiceAllocator.Assign<StatesGroupViewModel>(this, "ULxx.MeasurementStates");
        }

        public override string DisplayName
        {
            get { return GroupTitles.States; }
        }

        /// <summary>
        /// Always true, which places this group on the alternative pane instead of the main group
        /// list.
        /// </summary>
        public override bool IsOnAlternativePane
        {
            get { return true; }
        }

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // Only monitoring and parametrization documents show this group; the item argument
            // plays no part in the decision.
            return doc is Docs.MonitoringDocViewModel || doc is Docs.ParametrizationDocViewModel;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            var ssc1State = AddComponent(new DeviceGroupTextAndStateIndicatorViewModel("Switching output",
                                                                                       DeviceModel.GetSignal<Ssc1StateSignal>()));
            // The state texts are empty, so only the colour tells the states apart: 0 shows the
            // inactive colour and 1 the active colour.
            ssc1State.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.InActiveColor));
            ssc1State.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.ActiveColor));
            
            // Unlike the switching output, value 0 here means OK, so 0 is shown in the OK colour
            // and 1 in the alert colour.
            var stabilityState = AddComponent(new DeviceGroupTextAndStateIndicatorViewModel("Stability",
                                                                                       DeviceModel.GetSignal<StabilityStateSignal>()));
            // Only 0 and 1 are given states; this class maps no colour for any other signal value.
            stabilityState.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.OkColor));
            stabilityState.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.AlertColor));

        }
    }
}
