/*
 * Builds a states group with one indicator per device switch-state signal, up to three, plus a LED
 * state indicator, and keeps each switch caption in step with its state parameter's current title.
 * The switch count parameter decides whether the first caption reads "Switch" or "Switch 1", and
 * whether switches 2 and 3 and the LED are built at all. Switch parameters are subscribed in
 * InitializeComponents and unsubscribed in Dispose.
 */
using System.Collections.Generic;
using Ralrarex.Common.Sdl.Devices;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Plugins.Sensors.HOGxxx.Help;
using Ralrarex.Plugins.Sensors.HOGxxx.Parameters;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.UserControls;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Groups.RightPane
{
    public class StatesGroupViewModel : ShowWhenAllReadGroupViewModelBase<HOGxxxDeviceModelBase>
    {
        private DeviceGroupTextAndStateIndicatorViewModel _ssc1Indicator;
        private HogSsc1StateParameter _ssc1Source;
        private DeviceGroupTextAndStateIndicatorViewModel _ssc2Indicator;
        private HogSsc2StateParameter _ssc2Source;
        private DeviceGroupTextAndStateIndicatorViewModel _ssc3Indicator;
        private HogSsc3StateParameter _ssc3Source;
        /// <summary>
        /// Caption prefix for switch 1, stored so its handler rebuilds the same text that
        /// InitializeComponents chose.
        /// </summary>
        private string _switch1Title = "Switch 1";

        public StatesGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator) : base(deviceModelManager)
        {
            helpTipServiceAllocator.Assign(this, HelpIds.States);
        }

        public override string DisplayName => GroupTitles.States;
        public override int SortingIndex => 1;

        public override bool IsOnAlternativePane => true;

        /// <summary>
        /// Returns false for items that are not SDL sensors and for sensors whose switch count
        /// variable equals 0. If the variable is missing, the null-conditional gives null, null ==
        /// 0 is false, and the result falls through to the document type check.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            if (item.ItemModel is not SdlSensor sensor) return false;
            var sdlVariableNumberOfSwitchesAsUint = sensor.GetVariable<IUIntegerSensorVariable>("SDL_DID_NO_OF_SWITCHES");

            if (sdlVariableNumberOfSwitchesAsUint?.Value == 0) return false;
            return doc is DeviceDocBaseViewModel<HOGxxxDeviceModelBase>;
        }

        /// <summary>
        /// Detaches the three switch handlers before base disposal.
        /// </summary>
        public override void Dispose()
        {
            _ssc1Source.UnsubscribeValueChanged(Ssc1Source_ValueChanged);
            _ssc2Source.UnsubscribeValueChanged(Ssc2Source_ValueChanged);
            _ssc3Source.UnsubscribeValueChanged(Ssc3Source_ValueChanged);

            base.Dispose();
        }

        protected override void InitializeComponents()
        {
            var switchCount = DeviceModel.GetParameter<ISwitchCountParameter>().Value;

            // Exactly one switch gives the plain caption "Switch"; any other count, including 0,
            // keeps "Switch 1".
            var switch1Title = switchCount == 1 ? "Switch" : "Switch 1";
            _switch1Title = switch1Title;

            var ssc1SignalExists = DeviceModel.HasSignal<ISsc1StateSignal>();
            if (ssc1SignalExists)
            {
                var ssc1Signal = (ISsc1StateSignal)DeviceModel.GetSignal<ISsc1StateSignal>();
                _ssc1Source = DeviceModel.GetParameter<HogSsc1StateParameter>();
                // The first caption joins the prefix with the parameter's current state title;
                // Ssc1Source_ValueChanged rewrites it on each change.
                _ssc1Indicator = AddComponent(new DeviceGroupTextAndStateIndicatorViewModel($"{switch1Title}: {_ssc1Source.ActualStateTitle}", ssc1Signal));
                // Signal value 0 shows the inactive colour and 1 the active colour, with no text
                // per state.
                _ssc1Indicator.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.InActiveColor));
                _ssc1Indicator.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.ActiveColor));
                _ssc1Source.SubscribeValueChanged(Ssc1Source_ValueChanged);
            }

            // With a switch count of 0 or 1 the method stops here, so switches 2 and 3 and the LED
            // indicator are not added.
            if (switchCount <= 1) return;

            var ssc2SignalExists = DeviceModel.HasSignal<ISsc2StateSignal>();
            if (ssc2SignalExists)
            {
                var ssc2Signal = (ISsc2StateSignal)DeviceModel.GetSignal<ISsc2StateSignal>();
                _ssc2Source = DeviceModel.GetParameter<HogSsc2StateParameter>();
                _ssc2Indicator = AddComponent(new DeviceGroupTextAndStateIndicatorViewModel($"Switch 2: {_ssc2Source.ActualStateTitle}", ssc2Signal));
                _ssc2Indicator.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.InActiveColor));
                _ssc2Indicator.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.ActiveColor));
                _ssc2Source.SubscribeValueChanged(Ssc2Source_ValueChanged);
            }

            var ssc3SignalExists = DeviceModel.HasSignal<ISsc3StateSignal>();
            if (ssc3SignalExists)
            {
                var ssc3Signal = (ISsc3StateSignal)DeviceModel.GetSignal<ISsc3StateSignal>();
                _ssc3Source = DeviceModel.GetParameter<HogSsc3StateParameter>();
                _ssc3Indicator = AddComponent(new DeviceGroupTextAndStateIndicatorViewModel($"Switch 3: {_ssc3Source.ActualStateTitle}", ssc3Signal));
                _ssc3Indicator.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.InActiveColor));
                _ssc3Indicator.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.ActiveColor));
                _ssc3Source.SubscribeValueChanged(Ssc3Source_ValueChanged);
            }

            // The LED indicator has no parameter subscription; its display follows only the signal
            // values mapped below.
            if (DeviceModel.HasSignal<IHOGLEDStateSignal>())
            {
                var ledStateSignal = DeviceModel.GetSignal<IHOGLEDStateSignal>();
                var ledStateViewModel = AddComponent(new DeviceGroupTextAndStateIndicatorViewModel(ledStateSignal));
                // LED values map as follows: 0 inactive, 1 OK, 2 alert, 3 blinking alert and
                // inactive, 4 blinking OK and alert.
                ledStateViewModel.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.InActiveColor));
                ledStateViewModel.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.OkColor));
                ledStateViewModel.States.Add(new StateIndicatorState<int>(2, string.Empty, SignalColors.AlertColor));
                ledStateViewModel.States.Add(new BlinkingStateIndicatorState<int>(3, string.Empty, SignalColors.AlertColor, SignalColors.InActiveColor));
                ledStateViewModel.States.Add(new BlinkingStateIndicatorState<int>(4, string.Empty, SignalColors.OkColor, SignalColors.AlertColor));
            }
        }

        /// <summary>
        /// The only parameter in the relevant collection is the switch count, which
        /// InitializeComponents reads to decide the layout.
        /// </summary>
        protected override void SetupRelevantParameterCollection()
        {
            _parameterCollection = new ParameterCollection(new List<IDeviceParameter>
            {
                DeviceModel.GetParameter<SwitchCountParameter>()
            });
        }

        /// <summary>
        /// Uses the stored prefix, so a single-switch device keeps "Switch" rather than "Switch 1".
        /// </summary>
        private void Ssc1Source_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            _ssc1Indicator.DescriptionText = $"{_switch1Title}: {_ssc1Source.ActualStateTitle}";
        }

        /// <summary>
        /// Switches 2 and 3 use fixed prefixes because they are built only when the count is above
        /// 1.
        /// </summary>
        private void Ssc2Source_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            _ssc2Indicator.DescriptionText = $"Switch 2: {_ssc2Source.ActualStateTitle}";
        }

        private void Ssc3Source_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            _ssc3Indicator.DescriptionText = $"Switch 3: {_ssc3Source.ActualStateTitle}";
        }
    }
}
