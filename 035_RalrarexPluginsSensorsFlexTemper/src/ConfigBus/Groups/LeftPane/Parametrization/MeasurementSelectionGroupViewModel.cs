/*
 * Lets the user choose what a temperature sensor device measures. Four UI parameters are built
 * locally, one for each sensor type class (Rtd, Tc, Mv, and Ohm shared with PotMeter). Each lists
 * its measurement options and is shown as a set of radio buttons, and a set is visible only while
 * the device's sensor type class matches it. That type class parameter is the only device
 * parameter the group reads. It decides both what is visible and which selection
 * GetActiveMeasurement returns. A change to any selection, or to the type class, raises
 * MeasurementSelectionChanged so that listeners can query the active measurement again.
 */
using Ralrarex.Visuals.SensorPlugin.Groups;
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Flex;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Linearisation;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Docs;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Groups.LeftPane.Parametrization
{
    /// <summary>
    /// Group to select the Sensor measurement.
    /// </summary>
    public class MeasurementSelectionGroupViewModel : ShowWhenAllReadGroupViewModelBase<FlexTopConfigBusDeviceModel>, ISelectMeasurement
    {
        /// <summary>
        /// Raised with EventArgs.Empty, so subscribers learn only that something changed and must
        /// call GetActiveMeasurement to read the new value.
        /// </summary>
        public event EventHandler? MeasurementSelectionChanged;

        /// <summary>
        /// The four selection parameters exist only in the UI and are not taken from the device
        /// model. The constructor sets them, so they are non-null before InitializeComponents or
        /// Dispose use them without null checks.
        /// </summary>
        private ILongParameter _mvSelectionParam;
        private ILongParameter _ohmSelectionParam;
        private ILongParameter _rtdSelectionParam;
        private ILongParameter _tcSelectionParam;
        /// <summary>
        /// Stays null until InitializeDeviceGroupComponents finds the parameter on the device.
        /// GetActiveMeasurement and DetachValueChangedListeners therefore access it
        /// null-conditionally.
        /// </summary>
        private ISensorTypeClassParameter _typeClassParameter;

        /// <summary>
        /// This explicit constructor will be called from the plugin class when setting up the view.
        /// </summary>
        /// <param name="deviceModelManager"></param>
        public MeasurementSelectionGroupViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
            // Builds the selection parameters right away so Dispose can unsubscribe from them even
            // if InitializeComponents never runs.
            InitializeParameters();
        }

        #region overridden (Basic properties)

        public override string DisplayName => "Measurement Settings";

        public override int SortingIndex => 2;

        /// <summary>
        /// Method returns the state of the sensor measurement selection parameter.
        /// </summary>
        /// <returns>the state of the sensor measurement selection parameter</returns>
        public Enum GetActiveMeasurement()
        {
            // Null when no type class parameter has been fetched. In that case the pattern match
            // below fails and the method returns Current.
            var activeType = _typeClassParameter?.ActualStateFlag;
            
            // For example, with the type class at Tc and the Tc selection set to Mv, this branch
            // returns MeasurementStates.Mv. Any state not handled in the switch falls through to
            // Current.
            if (activeType is SensorTypeClassParameter.States typeClassState)
            {
                // Return the selected state of the selection parameter matching the active type class
                switch (typeClassState)
                {
                    case SensorTypeClassParameter.States.Rtd:
                        return _rtdSelectionParam.ActualStateFlag;
                    case SensorTypeClassParameter.States.Tc:
                        return _tcSelectionParam.ActualStateFlag;
                    case SensorTypeClassParameter.States.Mv:
                        return _mvSelectionParam.ActualStateFlag;
                    case SensorTypeClassParameter.States.Ohm:
                    // Ohm and PotMeter share one selection parameter, matching the single radio
                    // button set whose visibility covers both states.
                    case SensorTypeClassParameter.States.PotMeter:
                        return _ohmSelectionParam.ActualStateFlag;
                }
            }
            
            // Default
            return MeasurementStates.Current;
        }

        /// <inheritdoc />
        public override void Dispose()
        {
            // Unsubscribes from the selection parameters and the type class before base disposal,
            // so their value changes no longer reach this group.
            DetachValueChangedListeners();
            base.Dispose();
        }

        /// <summary>
        /// The decision depends only on the kind of document; the item is ignored.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // only show this group with the monitoring and the parametrization doc
            return doc is MonitoringDocViewModel || doc is ParametrizationDocViewModel;
        }

        /// <inheritdoc />        
        protected override void InitializeDeviceGroupComponents()
        {
            // Without a sensor type class parameter the group keeps no type class reference, and
            // GetActiveMeasurement then falls back to Current.
            if (!DeviceModel.HasParameter<ISensorTypeClassParameter>())
            {
                return;
            }
            
            // Removes the handler from the previously fetched parameter before it is replaced.
            // Without this, repeated initialisation would leave the old parameter raising the
            // event, and a reused instance would get the same handler subscribed twice.
            if (_typeClassParameter != null)
            {
                _typeClassParameter.UnsubscribeValueChanged(TypeClassParameter_ValueChanged);
            }

            _typeClassParameter = DeviceModel.GetParameter<ISensorTypeClassParameter>();
            _typeClassParameter.SubscribeValueChanged(TypeClassParameter_ValueChanged);

            // The type class field is assigned and subscribed before the base implementation runs.
            base.InitializeDeviceGroupComponents();
        }

        protected override void InitializeComponents()
        {
            var sectionGroup = AddSection(new DeviceGroupSectionViewModel("Source selection"));
            // Replaces the selection parameters created in the constructor with fresh instances.
            // The radio buttons built below and the listeners attached at the end then refer to
            // the same objects.
            InitializeParameters();

            // RTD selection
            var rtdRadioButtonControl = AddComponent(new DeviceGroupRadioButtonsViewModel(_rtdSelectionParam));

            // The Rtd radio buttons are visible only while the type class parameter is in the Rtd
            // state. The Tc and Mv controls below follow the same pattern for their own states.
            var rtdRadioButtonVisibilityCondition =
                new StateVisibilityCondition(_typeClassParameter, SensorTypeClassParameter.States.Rtd);
            rtdRadioButtonControl.AddVisibilityCondition(rtdRadioButtonVisibilityCondition);

            // TC selection
            var tcRadioButtonControl = AddComponent(new DeviceGroupRadioButtonsViewModel(_tcSelectionParam));

            var tcRadioButtonVisibilityCondition =
                new StateVisibilityCondition(_typeClassParameter, SensorTypeClassParameter.States.Tc);
            tcRadioButtonControl.AddVisibilityCondition(tcRadioButtonVisibilityCondition);

            // MV selection
            var mvRadioButtonControl = AddComponent(new DeviceGroupRadioButtonsViewModel(_mvSelectionParam));

            var mvRadioButtonVisibilityCondition =
                new StateVisibilityCondition(_typeClassParameter, SensorTypeClassParameter.States.Mv);
            mvRadioButtonControl.AddVisibilityCondition(mvRadioButtonVisibilityCondition);

            // Ohm selection
            var ohmRadioButtonControl = AddComponent(new DeviceGroupRadioButtonsViewModel(_ohmSelectionParam));

            // The Ohm radio buttons accept either of two type class states, because
            // GetActiveMeasurement reads this one parameter for both Ohm and PotMeter.
            var ohmRadioButtonVisibilityCondition =
                new StateVisibilityCondition(_typeClassParameter, new List<Enum> { SensorTypeClassParameter.States.Ohm,
                    SensorTypeClassParameter.States.PotMeter });
            ohmRadioButtonControl.AddVisibilityCondition(ohmRadioButtonVisibilityCondition);

            // All four controls sit in one section. Because each control is tied to a different
            // type class state, the current type class shows only the set that matches it.
            sectionGroup.AddComponent(rtdRadioButtonControl);
            sectionGroup.AddComponent(tcRadioButtonControl);
            sectionGroup.AddComponent(mvRadioButtonControl);
            sectionGroup.AddComponent(ohmRadioButtonControl);

            // Listeners are attached only after the final parameter instances exist, so every
            // subscription is on an object that is actually displayed.
            AttachValueChangedListeners();
        }

        protected override void SetupRelevantParameterCollection()
        {
            List<IDeviceParameter> parameters = new List<IDeviceParameter>();

            // Only the device's sensor type class goes into the collection; the locally built
            // selection parameters are never part of it.
            parameters.Add(DeviceModel.GetParameter<ISensorTypeClassParameter>());

            _parameterCollection = new ParameterCollection(parameters);
        }

        #endregion

        #region Helper

        /// <summary>
        /// Overwrites all four selection fields without unsubscribing from the previous instances.
        /// </summary>
        private void InitializeParameters()
        {
            _rtdSelectionParam = GetRtdParameter();
            _tcSelectionParam = GetTcParameter();
            _mvSelectionParam = GetMvParameter();
            _ohmSelectionParam = GetOhmAndPotMeterParameter();
        }

        void AttachValueChangedListeners()
        {
            _rtdSelectionParam.SubscribeValueChanged(SelectionParam_ValueChanged);
            _tcSelectionParam.SubscribeValueChanged(SelectionParam_ValueChanged);
            _mvSelectionParam.SubscribeValueChanged(SelectionParam_ValueChanged);
            _ohmSelectionParam.SubscribeValueChanged(SelectionParam_ValueChanged);
        }

        void DetachValueChangedListeners()
        {
            _rtdSelectionParam.UnsubscribeValueChanged(SelectionParam_ValueChanged);
            _tcSelectionParam.UnsubscribeValueChanged(SelectionParam_ValueChanged);
            _mvSelectionParam.UnsubscribeValueChanged(SelectionParam_ValueChanged);
            _ohmSelectionParam.UnsubscribeValueChanged(SelectionParam_ValueChanged);
            // Null-conditional because the type class parameter may never have been fetched.
            _typeClassParameter?.UnsubscribeValueChanged(TypeClassParameter_ValueChanged);
        }

        /// <summary>
        /// The same handler serves all four selection parameters. The sender is not inspected,
        /// since GetActiveMeasurement works out the relevant selection from the type class.
        /// </summary>
        private void SelectionParam_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            MeasurementSelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// A type class change can switch which selection parameter is active even when no
        /// selection value changed, so the same event is raised.
        /// </summary>
        private void TypeClassParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            MeasurementSelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        private ILongParameter GetRtdParameter()
        {
            var parameter = new LongUiParameter()
            {
                Title = "Measurement"
            };

            // The numeric values 0 to 3 are local to each parameter. For example, 2 means Range
            // here but Mv in the Mv parameter, so callers compare the enum flags rather than the
            // numbers.
            parameter.AddState(new DeviceState(0, MeasurementStates.Current));
            parameter.AddState(new DeviceState(1, MeasurementStates.Temperature));
            parameter.AddState(new DeviceState(2, MeasurementStates.Range));
            parameter.AddState(new DeviceState(3, MeasurementStates.Ohm));

            // The default is whichever state EnumDeviceStates yields first, while SetActiveState
            // selects Current explicitly. Every one of the four builders starts its parameter on
            // Current.
            parameter.DefaultDeviceState = parameter.EnumDeviceStates().First();
            parameter.SetActiveState(MeasurementStates.Current);
            return parameter;
        }

        private ILongParameter GetTcParameter()
        {
            var parameter = new LongUiParameter()
            {
                Title = "Measurement"
            };

            parameter.AddState(new DeviceState(0, MeasurementStates.Current));
            parameter.AddState(new DeviceState(1, MeasurementStates.Temperature));
            parameter.AddState(new DeviceState(2, MeasurementStates.Range));
            // The Tc parameter offers Mv in place of Ohm as its fourth option; otherwise its
            // options match the Rtd set.
            parameter.AddState(new DeviceState(3, MeasurementStates.Mv));
            
            parameter.DefaultDeviceState = parameter.EnumDeviceStates().First();
            parameter.SetActiveState(MeasurementStates.Current);
            return parameter;
        }

        private ILongParameter GetMvParameter()
        {
            var parameter = new LongUiParameter()
            {
                Title = "Measurement"
            };

            // The Mv parameter has no Temperature option, only Current, Range and Mv, numbered 0
            // to 2.
            parameter.AddState(new DeviceState(0, MeasurementStates.Current));
            parameter.AddState(new DeviceState(1, MeasurementStates.Range));
            parameter.AddState(new DeviceState(2, MeasurementStates.Mv));
            
            parameter.DefaultDeviceState = parameter.EnumDeviceStates().First();
            parameter.SetActiveState(MeasurementStates.Current);
            return parameter;
        }

        private ILongParameter GetOhmAndPotMeterParameter()
        {
            var parameter = new LongUiParameter()
            {
                Title = "Measurement"
            };

            // The Ohm and PotMeter parameter also lacks Temperature, offering Current, Range and
            // Ohm, numbered 0 to 2.
            parameter.AddState(new DeviceState(0, MeasurementStates.Current));
            parameter.AddState(new DeviceState(1, MeasurementStates.Range));
            parameter.AddState(new DeviceState(2, MeasurementStates.Ohm));
            
            parameter.DefaultDeviceState = parameter.EnumDeviceStates().First();
            parameter.SetActiveState(MeasurementStates.Current);
            return parameter;
        }

        #endregion
    }
}
