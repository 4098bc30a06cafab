/*
 * Fills a combo box with a parameter's device states, hiding each state whose visibility condition
 * is not fulfilled and rebuilding the list whenever such a condition changes. The constructor sets
 * up the displayed value, subscribes once to every distinct condition, then builds the visible
 * items. Dispose removes those subscriptions. Each rebuild keeps the previous selection by flag
 * when that state is still visible, and otherwise moves it to the first item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Visuals.SensorPlugin.Utils;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using Caliburn.Micro;

namespace Ralrarex.Visuals.SensorPlugin.UserControls
{
    public class ComboBoxParameterAndVisibilityStatesViewModel : ComboBoxParameterViewModel
    {
        private readonly List<DeviceStateWithVisibilityCondition> _statesWithVisCons;

        private List<IVisibilityCondition> _subscribedVisConList = new List<IVisibilityCondition>();


        public ComboBoxParameterAndVisibilityStatesViewModel(IParameterWithDeviceStates parameter,
            List<DeviceStateWithVisibilityCondition> statesWithVisCons) : base(parameter)
        {
            _statesWithVisCons = statesWithVisCons;
            UpdateDisplayedValue(true);
            SubscribeVisCons();
            UpdateVisibleStates(true);
        }

        public void Dispose()
        {
            UnsubscribeVisCons();
        }

        private void SubscribeVisCons()
        {
            foreach (var stateWithCondition in _statesWithVisCons)
            {
                // Several states can share one condition, so the handler is attached once per
                // condition and one change causes one rebuild.
                if (_subscribedVisConList.Contains(stateWithCondition.VisibilityCondition))
                    continue;

                _subscribedVisConList.Add(stateWithCondition.VisibilityCondition);
                stateWithCondition.VisibilityCondition.VisibilityChanged += VisibilityCondition_VisibilityChanged;
            }
        }

        private void UnsubscribeVisCons()
        {
            // Iterates a copy because the loop removes entries from the list, and removing from a
            // list while enumerating it would throw.
            foreach (var visCon in _subscribedVisConList.ToList())
            {
                visCon.VisibilityChanged -= VisibilityCondition_VisibilityChanged;
                _subscribedVisConList.Remove(visCon);
            }
        }

        private void VisibilityCondition_VisibilityChanged(object sender, VisibilityChangedEventArgs e)
        {
            UpdateVisibleStates(false);
        }

        private void UpdateVisibleStates(bool isInitializing = false)
        {
            var prevSelectedFlag = SelectedItem?.Flag;
            var allDeviceStates = ((IHaveDeviceStates)Parameter).EnumDeviceStates().ToList();
            // A state is hidden when any entry with the same flag has an unfulfilled condition,
            // and states with no entry stay visible. Example: states A, B and C, with only B
            // conditioned and unfulfilled, give the items A and C.
            var invisibleStates = allDeviceStates.Where(x =>
                _statesWithVisCons.Any(y => Equals(y.State.Flag, x.Flag) && !y.VisibilityCondition.IsFulfilled)).ToList();
            var listOfVisibleStates = allDeviceStates.Except(invisibleStates).ToList();

            Execute.OnUIThread(() =>
            {
                Items.Clear();

                foreach (var item in listOfVisibleStates.Select(deviceState => new DeviceStateItem(deviceState)))
                {
                    Items.Add(item);
                }

                // If B was selected before it became hidden, no item matches its flag and the
                // selection moves to A; an empty list gives null.
                var nextSelectedItem = Items.FirstOrDefault(item => item.Flag.Equals(prevSelectedFlag)) ??
                                       Items.FirstOrDefault();

                if (isInitializing)
                {
                    // During construction the backing field is set directly, skipping the setter
                    // and its change notification.
                    _selectedItem = nextSelectedItem;
                }
                else
                {
                    // The new item instance is a rebuild, not a user choice, so it is not written.
                    _updatingFromParameter = true;
                    SelectedItem = nextSelectedItem;
                    _updatingFromParameter = false;
                }
            });
        }
    }
}
