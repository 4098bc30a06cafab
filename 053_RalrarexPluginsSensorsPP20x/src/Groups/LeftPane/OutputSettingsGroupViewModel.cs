/*
 * Builds a settings group for a PP20x device model, shown only in flex chart documents. It holds
 * two combo boxes for the upper and lower output limits and a "Sensor failure alarm" section with
 * an alarm value text box and a latching combo box. The state of the output type parameter drives
 * everything else: it picks which enum supplies the combo box labels, and for 20-to-4 mA it swaps
 * which limit parameter each combo box is bound to and inverts the alarm limiter. A change of
 * output type rebuilds the group, and a change of either limit forces the refresh parameter to
 * update. Parameters are fetched first, then the components are built and filled, then the
 * handlers are subscribed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Autofac;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.PP20x.Docs.Bases;
using Ralrarex.Plugins.Sensors.PP20x.Parameters;
using Ralrarex.Plugins.Sensors.PP20x.Utils;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.UserControls;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.PP20x.Groups.LeftPane
{
    public class OutputSettingsGroupViewModel : ShowWhenAllReadGroupViewModelBase<PP20xDeviceModelBase>
    {
        /// <summary>
        /// These two combo box view models are replaced each time the components are rebuilt. The
        /// parameter fields below are fetched once and kept.
        /// </summary>
        private DeviceGroupTextAndComboBoxViewModel _dropDownLowerLimit;
        private DeviceGroupTextAndComboBoxViewModel _dropDownUpperLimit;
        private OutputLowerLimitParameter _outputLowerLimitParam;
        private FlexOutputTypeParameter _outputTypeParam;
        private OutputUpperLimitParameter _outputUpperLimitParam;
        private RefreshParameter _refreshParam;

        public OutputSettingsGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
        }

        public override string DisplayName => GroupTitles.OutputSettings;

        public override int SortingIndex => 1;

        /// <summary>
        /// Only the document type decides membership. The item argument is not used.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is FlexChartDocViewModelBase;
        }

        /// <summary>
        /// Handlers are detached before base disposal, so the parameters no longer call back into a
        /// disposed group.
        /// </summary>
        public override void Dispose()
        {
            UnsubscribeValueChanged();

            base.Dispose();
        }

        /// <summary>
        /// SetupParameters must come first, because the branch below reads the output type state
        /// and RefreshDropDownItems reads the limit parameter fields.
        /// </summary>
        protected override void InitializeComponents()
        {
            SetupParameters();

            // In 20-to-4 mA mode the binding is crossed. The combo box captioned "Upper output
            // limit" edits the lower limit parameter, and the "Lower output limit" one edits the
            // upper limit parameter. Both get explicit captions because of this.
            if (_outputTypeParam.IsStateActive(FlexOutputTypeParameter.States.Analog20To4mA))
            {
                _dropDownUpperLimit = new DeviceGroupTextAndComboBoxViewModel("Upper output limit", DeviceModel.GetParameter<OutputLowerLimitParameter>());
                _dropDownLowerLimit = new DeviceGroupTextAndComboBoxViewModel("Lower output limit", DeviceModel.GetParameter<OutputUpperLimitParameter>());
            }
            else
            {
                _dropDownUpperLimit = new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<OutputUpperLimitParameter>());
                _dropDownLowerLimit = new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<OutputLowerLimitParameter>());
            }

            AddComponent<DeviceGroupTextAndComboBoxViewModel>(_dropDownUpperLimit);
            AddComponent<DeviceGroupTextAndComboBoxViewModel>(_dropDownLowerLimit);

            var sensorFailureSection = AddSection(new DeviceGroupSectionViewModel("Sensor failure alarm"));
            sensorFailureSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<OutputAlarmParameter>()));
            sensorFailureSection.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<LatchingParameter>()));

            // The combo box items are filled only after both combo boxes exist, since
            // RefreshDropDownItems reads their current selections.
            RefreshDropDownItems();
            UpdateAlarmLimits();
            SubscribeValueChanged();
        }

        /// <summary>
        /// Lists the five parameters this group depends on. The refresh parameter is not among
        /// them.
        /// </summary>
        protected override void SetupRelevantParameterCollection()
        {
            List<IDeviceParameter> relevantParameters =
            [
                DeviceModel.GetParameter<FlexOutputTypeParameter>(),
                DeviceModel.GetParameter<OutputUpperLimitParameter>(),
                DeviceModel.GetParameter<OutputLowerLimitParameter>(),
                DeviceModel.GetParameter<OutputAlarmParameter>(),
                DeviceModel.GetParameter<LatchingParameter>()
            ];

            _parameterCollection = new ParameterCollection(relevantParameters);
        }

        /// <summary>
        /// The output type is fetched and loaded only on the first call, because the null check
        /// skips this block later. The other fields use ??= so that a rebuild reuses the instances
        /// already held.
        /// </summary>
        private void SetupParameters()
        {
            // Output type requires an initial load to get its current state
            if (_outputTypeParam == null)
            {
                _outputTypeParam = DeviceModel.GetParameter<FlexOutputTypeParameter>();
                EnsureValueIsLoaded();
            }

            _refreshParam ??= DeviceModel.GetParameter<RefreshParameter>();
            _outputUpperLimitParam ??= DeviceModel.GetParameter<OutputUpperLimitParameter>();
            _outputLowerLimitParam ??= DeviceModel.GetParameter<OutputLowerLimitParameter>();
        }

        /// <summary>
        /// A device read is forced only when the value is not already in sync with the device. This
        /// gives the state check in InitializeComponents a current value.
        /// </summary>
        private void EnsureValueIsLoaded()
        {
            if (_outputTypeParam.VariableState is not VariableState.SyncWithDevice)
            {
                _outputTypeParam.ForceUpdate();
            }
        }

        private void SubscribeValueChanged()
        {
            _outputUpperLimitParam.SubscribeValueChanged(Param_ValueChanged);
            _outputLowerLimitParam.SubscribeValueChanged(Param_ValueChanged);

            _outputTypeParam.SubscribeValueChanged(OutputTypeParam_ValueChanged);
        }

        private void UnsubscribeValueChanged()
        {
            _outputUpperLimitParam.UnsubscribeValueChanged(Param_ValueChanged);
            _outputLowerLimitParam.UnsubscribeValueChanged(Param_ValueChanged);

            _outputTypeParam.UnsubscribeValueChanged(OutputTypeParam_ValueChanged);
        }

        /// <summary>
        /// Shared by both limit parameters. Any change to either limit makes the refresh parameter
        /// update.
        /// </summary>
        private void Param_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            _refreshParam.ForceUpdate();
        }

        /// <summary>
        /// Disposes and re-creates the group's components, then fills the combo boxes and sets the
        /// alarm limits again for the new output type.
        /// </summary>
        private void OutputTypeParam_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            DisposeDeviceGroupContainersAndComponents();
            InitializeDeviceGroupComponents();
            RefreshDropDownItems();
            UpdateAlarmLimits();
        }

        /// <summary>
        /// The alarm parameter's UI limiter is taken from the output type. It is inverted only in
        /// 20-to-4 mA mode, where the output range runs downward.
        /// </summary>
        private void UpdateAlarmLimits()
        {
            var limiter = _outputTypeParam.ProvidedUiLimit;
            var outputAlarm = DeviceModel.GetParameter<OutputAlarmParameter>();
            outputAlarm.InvertLimiter = _outputTypeParam.IsStateActive(FlexOutputTypeParameter.States.Analog20To4mA);
            outputAlarm.UiLimiter = limiter;
        }


        /// <summary>
        /// Replaces both combo box item lists with labels for the active output type. It keeps each
        /// previous selection when the new list has an item with the same flag.
        /// </summary>
        private void RefreshDropDownItems()
        {
            var activeFlag = _outputTypeParam.ActualStateFlag;

            var prevSelectedLower = _dropDownLowerLimit.ComboBoxVm.SelectedItem?.Flag;
            var prevSelectedUpper = _dropDownUpperLimit.ComboBoxVm.SelectedItem?.Flag;

            // The full device state lists are read once and paired by position with the enum
            // values inside UpdateItems.
            var upperCompleteAvailableStates = _outputUpperLimitParam.EnumDeviceStates().ToArray();
            var lowerCompleteAvailableStates = _outputLowerLimitParam.EnumDeviceStates().ToArray();

            // In 20-to-4 mA mode the lower combo box gets the upper-limit labels and states, and
            // the upper combo box gets the lower ones, matching the crossed binding above. If the
            // flag matches no case, the item lists are left as they are.
            switch (activeFlag)
            {
                case FlexOutputTypeParameter.States.Analog20To4mA:
                    UpdateItems<OutputTypesUpper20To4mA>(_dropDownLowerLimit.ComboBoxVm.Items, upperCompleteAvailableStates);
                    UpdateItems<OutputTypesLower20To4mA>(_dropDownUpperLimit.ComboBoxVm.Items, lowerCompleteAvailableStates);
                    break;
                case FlexOutputTypeParameter.States.Analog4To20mA:
                    UpdateItems<OutputTypesLower4To20mA>(_dropDownLowerLimit.ComboBoxVm.Items, lowerCompleteAvailableStates);
                    UpdateItems<OutputTypesUpper4To20mA>(_dropDownUpperLimit.ComboBoxVm.Items, upperCompleteAvailableStates);
                    break;
                case FlexOutputTypeParameter.States.Analog0To10V:
                    UpdateItems<OutputTypesLower0V>(_dropDownLowerLimit.ComboBoxVm.Items, lowerCompleteAvailableStates);
                    UpdateItems<OutputTypesUpper0To10V>(_dropDownUpperLimit.ComboBoxVm.Items, upperCompleteAvailableStates);
                    break;
                case FlexOutputTypeParameter.States.Analog1To5V:
                    UpdateItems<OutputTypesLower1To5V>(_dropDownLowerLimit.ComboBoxVm.Items, lowerCompleteAvailableStates);
                    UpdateItems<OutputTypesUpper5V>(_dropDownUpperLimit.ComboBoxVm.Items, upperCompleteAvailableStates);
                    break;
                case FlexOutputTypeParameter.States.Analog0To5V:
                    UpdateItems<OutputTypesLower0V>(_dropDownLowerLimit.ComboBoxVm.Items, lowerCompleteAvailableStates);
                    UpdateItems<OutputTypesUpper5V>(_dropDownUpperLimit.ComboBoxVm.Items, upperCompleteAvailableStates);
                    break;
                case FlexOutputTypeParameter.States.Analog0_5To4_5V:
                    UpdateItems<OutputTypesLower0_5To4_5V>(_dropDownLowerLimit.ComboBoxVm.Items, lowerCompleteAvailableStates);
                    UpdateItems<OutputTypesUpper0_5To4_5V>(_dropDownUpperLimit.ComboBoxVm.Items, upperCompleteAvailableStates);
                    break;
                case FlexOutputTypeParameter.States.Analog0To2V:
                    UpdateItems<OutputTypesLower0V>(_dropDownLowerLimit.ComboBoxVm.Items, lowerCompleteAvailableStates);
                    UpdateItems<OutputTypesUpper0To2V>(_dropDownUpperLimit.ComboBoxVm.Items, upperCompleteAvailableStates);
                    break;
            }

            // Selection is restored by flag, falling back to the first item. For example, if the
            // lower limit's previous flag is absent from the new list, the first entry becomes
            // selected. An empty list would make First throw.
            _dropDownLowerLimit.ComboBoxVm.SelectedItem = _dropDownLowerLimit.ComboBoxVm.Items.FirstOrDefault(x => x.Flag.Equals(prevSelectedLower)) ?? _dropDownLowerLimit.ComboBoxVm.Items.First();
            _dropDownUpperLimit.ComboBoxVm.SelectedItem = _dropDownUpperLimit.ComboBoxVm.Items.FirstOrDefault(x => x.Flag.Equals(prevSelectedUpper)) ?? _dropDownUpperLimit.ComboBoxVm.Items.First();
        }

        /// <summary>
        /// Pairs the i-th value of TEnum with the flag of the i-th device state. The enum's
        /// description supplies the label and the device supplies the flag. The state array must be
        /// at least as long as the enum: with 3 enum values and 2 states, the third pass indexes
        /// past the end.
        /// </summary>
        private static void UpdateItems<TEnum>(ObservableCollection<IStateItem> collection, DeviceState[] completeStates) where TEnum : Enum
        {
            var values = Enum.GetValues(typeof(TEnum));
            List<IStateItem> newObservableItems = new List<IStateItem>();

            var i = 0;
            foreach (var value in values)
            {
                newObservableItems.Add(new StateItem(completeStates[i].Flag, EnumUtils.GetDescription((Enum)value)));
                i++;
            }

            // The bound collection is cleared and refilled through Caliburn.Micro's UI-thread
            // dispatcher, because the view observes it.
            Execute.OnUIThread(() =>
            {
                collection.Clear();
                collection.AddValidRange(newObservableItems);
            });
        }
    }
}
