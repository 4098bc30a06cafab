/*
 * Defines the right-pane group of three two-state indicators for an OMxx device: switching output,
 * quality bit and alarm bit. The constructor registers a help-tip key, and IsGroupAssociatedWith
 * admits monitoring, parametrization and Cm documents. InitializeDeviceGroupComponents binds each
 * indicator to a device signal fetched by type, then fills that indicator's state table.
 * SortingIndex is not overridden here, so the base class value applies.
 */
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Common.SensorPlugin.TitleTemplates;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Quality;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using GroupTitles = Ralrarex.Common.SensorPlugin.TitleTemplates.GroupTitles;
using Ralrarex.Plugins.Sensors.OMxx.Docs;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.UserControls;

namespace Ralrarex.Plugins.Sensors.OMxx.Groups.RightPane
{
    public class StatesGroupViewModel : DeviceGroupBaseViewModel<OMxxDeviceModelBase>
    {
        public StatesGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator) : base(deviceModelManager)
        {
            // Uses the same key-based registration as the condition data group, with its own key.
            helpTipServiceAllocator.Assign(this, "OMxx.MeasurementStates");
        }

        #region Overrides of DeviceGroupBaseViewModel

        /// <summary>
        ///   Returns the group title.
        /// </summary>
        /// <value>The group title.</value>
        public override string DisplayName => GroupTitles.States;

        /// <summary>
        ///   Gets a value indicating the realization of group preferably in right or left pane.
        /// </summary>
        /// <value><c>true</c> if it should be on right pane; otherwise, <c>false</c>.</value>
        public override bool IsOnAlternativePane => true;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, Ralrarex.Common.PluginInterfaces.IDocViewModel doc)
        {
            return doc is MonitoringDocViewModel || doc is ParametrizationDocViewModel || doc is CmDocViewModel;
        }

        /// <summary>
        /// AddComponent returns the added view model, which lets each States list be filled after
        /// the component has been added.
        /// </summary>
        protected override void InitializeDeviceGroupComponents()
        {
            // Switch 1
            var switchState1ViewModel = AddComponent(new DeviceGroupTextAndStateIndicatorViewModel("Switching output", DeviceModel.GetSignal<Ssc1StateSignal>()));
            // Each state pairs a signal value with an empty label and a colour, so only the colour
            // tells the states apart; signal values other than 0 and 1 have no entry.
            switchState1ViewModel.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.InActiveColor));
            switchState1ViewModel.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.ActiveColor));


            // Quality bit
            var qualityBitViewmodel = AddComponent(new DeviceGroupTextAndStateIndicatorViewModel("Quality bit", DeviceModel.GetSignal<QualityBitStateSignal>()));

            // Unlike the switching output, the quality bit shows its OK colour for 0 and the alert
            // colour for 1.
            qualityBitViewmodel.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.OkColor));
            qualityBitViewmodel.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.AlertColor));

            // Alarm bit
            var alarmBitViewmodel = AddComponent(new DeviceGroupTextAndStateIndicatorViewModel("Alarm bit", DeviceModel.GetSignal<AlarmStateSignal>()));

            // The alarm bit mixes both schemes: 0 is shown as inactive rather than OK, and 1 as
            // alert.
            alarmBitViewmodel.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.InActiveColor));
            alarmBitViewmodel.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.AlertColor));
        }

        #endregion
    }
}
