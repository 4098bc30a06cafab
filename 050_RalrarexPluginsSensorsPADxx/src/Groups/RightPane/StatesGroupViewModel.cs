/*
 * Builds a right-pane group for PADxx device documents that shows the two switch states, the
 * quality bit and the LED status of the document's device model. Three signal-driven indicators
 * each get the same two-entry state table. The LED row is bound to the LED status parameter
 * instead, whose builder in LedStatusParameter defines a color for each of its states.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Common.SensorPlugin;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Variable;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Visuals.SensorPlugin.UserControls;
using Ralrarex.Plugins.Sensors.PADxx.SpecificParameters;

namespace Ralrarex.Plugins.Sensors.PADxx.Groups.RightPane
{
    public class StatesGroupViewModel : DeviceGroupBaseViewModel<IPADxxDeviceModel>
    {
        public StatesGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
        }

        public override string DisplayName => TitleTemplates.GroupTitles.States;

        public override int SortingIndex => 1;

        public override bool IsOnAlternativePane => true;

        /// <summary>
        /// As in the condition-data group, only the document type is checked and the item is not
        /// used.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is DeviceDocBaseViewModel<IPADxxDeviceModel>;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // AddComponent hands back the component it attached, which lets its state table be
            // filled right after it joins the group.
            var switch1StateComponent = AddComponent(new DeviceGroupTextAndStateIndicatorViewModel("Switch 1 state", DeviceModel.GetSignal<ISsc1StateSignal>()));
            // Value 0 maps to the inactive color and 1 to the OK color, both with an empty label;
            // a signal value with no entry, such as 2, matches none of these states.
            switch1StateComponent.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.InActiveColor));
            switch1StateComponent.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.OkColor));
            var switch2StateComponent = AddComponent(new DeviceGroupTextAndStateIndicatorViewModel("Switch 2 state", DeviceModel.GetSignal<ISsc2StateSignal>()));
            switch2StateComponent.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.InActiveColor));
            switch2StateComponent.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.OkColor));
            var switchQualityBitComponent = AddComponent(new DeviceGroupTextAndStateIndicatorViewModel("Quality bit", DeviceModel.GetSignal<IQualityBitStateSignal>()));
            switchQualityBitComponent.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.InActiveColor));
            switchQualityBitComponent.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.OkColor));

            // No states are added here, because this row is bound to a parameter rather than to a
            // signal.
            AddComponent(new DeviceGroupTextAndParameterIndicatorViewModel("LED", DeviceModel.GetParameter<ILedStatusParameter>()));
        }
    }
}
