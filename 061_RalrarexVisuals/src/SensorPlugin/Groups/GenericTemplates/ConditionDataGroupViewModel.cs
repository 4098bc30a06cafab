/*
 * Builds the condition-data group of a device view by probing the device model for each optional
 * parameter or signal and adding a display component only for those the device has. Temperature
 * readouts and operation-time readouts are also collected in two lists, so their units can be
 * rewritten together when the device's unit parameters change. The unit parameters are registered
 * with change handlers only after those readouts exist, and each registration is followed by an
 * immediate update so the current unit is applied at once. The group reports itself as shown on
 * the alternative pane under the condition-data title.
 */
using System.Collections.Generic;
using Autofac;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Misc;
using Ralrarex.Common.Utils;
using Ralrarex.Resources;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.UserControls;
using Ralrarex.Visuals.SensorPlugin.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Pressure;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.PowerSupply;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time.LifeTime;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time.Operation;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Led;


namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates
{
    /// <summary>
    /// Condition Data Group View Model
    /// </summary>
    public sealed class ConditionDataGroupViewModel : DeviceGroupBaseViewModel<IDeviceModel>
    {

        /// <summary>
        /// Assigned only when the device exposes an operation-time unit parameter, and read only
        /// from the initial update and the change handler registered in that same branch.
        /// </summary>
        private IOperationTimeUnitParameter _operationTimeUnitParameter;

        /// <summary>
        /// Readouts whose Unit follows the operation-time unit parameter; filled with the power-up
        /// and lifetime operation times, so it holds at most two entries.
        /// </summary>
        private readonly List<DeviceGroupTextAndTextBlockParameterNumericViewModel> _operationTimeDependentVms = new ();

        /// <summary>
        /// Readouts whose Unit follows the temperature unit parameter; up to seven entries (device,
        /// minimum, maximum, CPU, lifetime min/max and max operation-time temperatures). The long
        /// and Fahrenheit temperature readouts are added to the group but not here, so unit changes
        /// leave them untouched.
        /// </summary>
        private readonly List<DeviceGroupTextAndTextBlockParameterNumericViewModel> _temperatureDependentVms = new ();

        /// <summary>
        /// Stays null unless the device has a temperature unit parameter; UpdateTemperatureUnit
        /// dereferences it with the null-forgiving operator because it is reached only after this
        /// is assigned.
        /// </summary>
        private Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature.ITemperatureUnitParameter? _temperatureUnitParameter;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConditionDataGroupViewModel" /> class
        /// </summary>
        /// <param name="deviceModelManager">The device model manager</param>
        /// <param name="helpTipServiceAllocator">Help Tip Service Allocator</param>
        /// <param name="helpId">Help Id</param>
        /// <param name="sortingIndex">Sorting Index of this coupled view model in the collection</param>
        public ConditionDataGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator, string? helpId = null, int sortingIndex = 5)
            : base(deviceModelManager)
        {
            // Defaults to 5 when the caller gives no index, placing the group by that value among
            // the other groups in the collection.
            SortingIndex = sortingIndex;

            // A null or empty help id leaves the group without a help tip rather than assigning an
            // empty one.
            if (!helpId.IsNullOrEmpty())
            {
                helpTipServiceAllocator.Assign(this, helpId);
            }
        }

        /// <inheritdoc />
        public override string DisplayName => GroupTitles.ConditionData;

        /// <inheritdoc />
        public override bool IsOnAlternativePane => true;

        /// <inheritdoc />
        protected override void InitializeDeviceGroupComponents()
        {
            // Each block below adds a component only if the device model has that parameter, so a
            // device lacking all of them yields an empty group.
            if (DeviceModel.HasParameter<IExposureReserveParameter>())
            {
                // The gauge receives fixed range and threshold arguments 0, 100, 5 and 20 as they
                // stand, along with the exposure reserve parameter it displays.
                AddComponent(new DeviceGroupTextAndStateIndicatorGaugeViewModel(0, 100, 5, 20, DeviceModel.GetParameter<IExposureReserveParameter>()));
            }

            if (DeviceModel.HasParameter<IDeviceStateParameter>())
            {
                AddComponent(new DeviceGroupTextAndTextBlockParameterStateViewModel(DeviceModel.GetParameter<IDeviceStateParameter>(), true, mode: DisplayMode.DeviceStates));
            }

            // The long quality value wins when both kinds exist; the float one is used only as a
            // fallback, so at most one quality readout appears.
            if (DeviceModel.HasParameter<IQualityValueLongParameter>())
            {
                AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(DeviceModel.GetParameter<IQualityValueLongParameter>(), true));
            }
            else if (DeviceModel.HasParameter<IQualityValueFloatParameter>())
            {
                AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(DeviceModel.GetParameter<IQualityValueFloatParameter>(), true));
            }

            if (DeviceModel.HasParameter<IDeviceTemperatureParameter>())
            {
                // AddComponent returns the component it added, which lets the same instance be
                // shown in the group and tracked for later unit updates.
                _temperatureDependentVms.Add(AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(DeviceModel.GetParameter<IDeviceTemperatureParameter>(), true)));
            }

            if (DeviceModel.HasParameter<IMinimumDeviceTemperatureParameter>())
            {
                _temperatureDependentVms.Add(AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(DeviceModel.GetParameter<IMinimumDeviceTemperatureParameter>(), true)));
            }

            if (DeviceModel.HasParameter<IMaximumDeviceTemperatureParameter>())
            {
                _temperatureDependentVms.Add(AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(DeviceModel.GetParameter<IMaximumDeviceTemperatureParameter>(), true)));
            }
            
            if (DeviceModel.HasParameter<ICpuTemperatureParameter>())
            {
                _temperatureDependentVms.Add(AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(DeviceModel.GetParameter<ICpuTemperatureParameter>(), true)));
            }

            if (DeviceModel.HasParameter<ITemperatureLifeTimeMinParameter>())
            {
                // Explicit label text is passed here for the lifetime and operation-time
                // temperature readouts.
                _temperatureDependentVms.Add(AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(DeviceModel.GetParameter<ITemperatureLifeTimeMinParameter>(), true, "Min. lifetime device temp.")));
            }

            if (DeviceModel.HasParameter<ITemperatureLifeTimeMaxParameter>())
            {
                _temperatureDependentVms.Add(AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(DeviceModel.GetParameter<ITemperatureLifeTimeMaxParameter>(), true, "Max. lifetime device temp.")));
            }

            if (DeviceModel.HasParameter<ITemperatureOperationTimeMaxParameter>())
            {
                _temperatureDependentVms.Add(AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(DeviceModel.GetParameter<ITemperatureOperationTimeMaxParameter>(), true, "Max. operation time device temp.")));
            }

            // This readout is not added to the temperature-dependent list, so it keeps whatever
            // unit it was built with.
            if (DeviceModel.HasParameter<IDeviceTemperatureLongParameter>())
            {
                AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(DeviceModel.GetParameter<IDeviceTemperatureLongParameter>(), true));
            }

            if (DeviceModel.HasParameter<IDeviceTemperatureFahrenheitParameter>())
            {
                AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(DeviceModel.GetParameter<IDeviceTemperatureFahrenheitParameter>(), true));
            }

            if (DeviceModel.HasParameter<IWorkingDistanceParameter>())
            {
                AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(DeviceModel.GetParameter<IWorkingDistanceParameter>(), true));
            }

            if (DeviceModel.HasParameter<IWorkingDistanceMinRevolutionParameter>())
            {
                AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(DeviceModel.GetParameter<IWorkingDistanceMinRevolutionParameter>(), true));
            }

            if (DeviceModel.HasParameter<IWorkingDistanceMaxRevolutionParameter>())
            {
                AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(DeviceModel.GetParameter<IWorkingDistanceMaxRevolutionParameter>(), true));
            }

            if (DeviceModel.HasParameter<IOperationTimePowerUpParameter>())
            {
                // Tracked so its unit follows the operation-time unit parameter.
                _operationTimeDependentVms.Add(AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(DeviceModel.GetParameter<IOperationTimePowerUpParameter>(), true)));
            }

            if (DeviceModel.HasParameter<IOperationTimeLifeTimeParameter>())
            {
                // Tracked like the power-up time, with an explicit label.
                _operationTimeDependentVms.Add(AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(DeviceModel.GetParameter<IOperationTimeLifeTimeParameter>(), true, "Lifetime operation time")));
            }

            if (DeviceModel.HasParameter<IBootCyclesLifeTimeParameter>())
            {
                AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(DeviceModel.GetParameter<IBootCyclesLifeTimeParameter>(), true));
            }

            if (DeviceModel.HasParameter<INumberOfTaringsLifeTimeParameter>())
            {
                AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(DeviceModel.GetParameter<INumberOfTaringsLifeTimeParameter>(), true));
            }

            if (DeviceModel.HasParameter<IRevolutionsCountTimeLifeTimeParameter>()) 
            {
                AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(DeviceModel.GetParameter<IRevolutionsCountTimeLifeTimeParameter>(), true));
            }


            if (DeviceModel.HasParameter<IAmbientPressureParameter>())
            {
                AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(DeviceModel.GetParameter<IAmbientPressureParameter>(), true));
            }

            if (DeviceModel.HasParameter<IActualPowerSupplyVoltageParameter>())
            {
                AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(DeviceModel.GetParameter<IActualPowerSupplyVoltageParameter>(), true));
            }

            if (DeviceModel.HasParameter<IPhysicalInputSignalParameter>())
            {
                AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(DeviceModel.GetParameter<IPhysicalInputSignalParameter>(), true));
            }

            if (DeviceModel.HasParameter<IMeasurementRateParameter>())
            {
                AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(DeviceModel.GetParameter<IMeasurementRateParameter>(), true));
            }

            if (DeviceModel.HasSignal<IConfigurationValidStateSignal>())
            {
                // The returned indicator is configured after being added: state value 0 shows the
                // alert color and 1 the active color, both with empty text; no other values get a
                // state here.
                DeviceGroupTextAndStateIndicatorViewModel temp = AddComponent(new DeviceGroupTextAndStateIndicatorViewModel(DeviceModel.GetSignal<IConfigurationValidStateSignal>()));
                temp.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.AlertColor));
                temp.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.ActiveColor));
            }

            // Placed after every temperature readout has been collected, because the immediate
            // update below only reaches entries already in the list; registering earlier would
            // leave later readouts on their initial unit until the next change event.
            if (DeviceModel.HasParameter<ITemperatureUnitParameter>())
            {
                // The parameter is stored for later reads and its change handler is handed over in
                // the same call, so any later unit change rewrites the tracked readouts.
                _temperatureUnitParameter = AddToObservedParameters(DeviceModel.GetParameter<ITemperatureUnitParameter>(), TemperatureUnitParameter_ValueChanged);

                // Applies the current unit right away instead of waiting for the first change.
                UpdateTemperatureUnit();
            }

            if (DeviceModel.HasParameter<IOperationTimeUnitParameter>())
            {
                // Same pattern as the temperature unit: store, pass the handler, then apply the
                // current unit immediately.
                _operationTimeUnitParameter = AddToObservedParameters(DeviceModel.GetParameter<IOperationTimeUnitParameter>(), TimeOperationUnitParameter_ValueChanged);

                UpdateTimeOperationUnit();
            }

            if (DeviceModel.HasParameter<IActualPowerSupplyVoltageLongParameter>())
            {
                // Added after the unit registration; it is not unit-tracked, so its position
                // relative to the updates does not matter.
                AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(DeviceModel.GetParameter<IActualPowerSupplyVoltageLongParameter>(), true));
            }

            if (DeviceModel.HasParameter<IPowerSupplyStateParameter>())
            {
                AddComponent(new DeviceGroupTextAndTextBlockParameterStateViewModel(DeviceModel.GetParameter<IPowerSupplyStateParameter>(), true, mode: DisplayMode.DeviceStates));
            }

            if (DeviceModel.HasParameter<IErrorCountParameter>()) 
            {
                AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(DeviceModel.GetParameter<IErrorCountParameter>(), true));
            }

            // LED beam mode is shown as a state text readout, like device state and power supply
            // state.
            if (DeviceModel.HasParameter<ILedBeamModeParameter>())
            {
                AddComponent(new DeviceGroupTextAndTextBlockParameterStateViewModel(DeviceModel.GetParameter<ILedBeamModeParameter>(), true, mode: DisplayMode.DeviceStates));
            }

            if (DeviceModel.HasParameter<IUncertaintyValueLongParameter>())
            {
                AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(DeviceModel.GetParameter<IUncertaintyValueLongParameter>(), true));
            }

        }

        /// <summary>
        /// Ignores sender and arguments and rereads the unit from the stored parameter.
        /// </summary>
        private void TemperatureUnitParameter_ValueChanged(object? sender, ValueChangedEventArgs<object> e)
        {
            UpdateTemperatureUnit();
        }

        /// <summary>
        /// Same as the temperature handler, for the operation-time unit.
        /// </summary>
        private void TimeOperationUnitParameter_ValueChanged(object? sender, ValueChangedEventArgs<object> e)
        {
            UpdateTimeOperationUnit();
        }

        private void UpdateTemperatureUnit()
        {
            // Every tracked temperature readout gets the same unit; with an empty list nothing
            // changes.
            _temperatureDependentVms.ForEach(vm => vm.Unit = _temperatureUnitParameter!.Unit);
        }

        private void UpdateTimeOperationUnit()
        {
            // Uses ActualUnit of the operation-time parameter, where the temperature update uses
            // Unit.
            _operationTimeDependentVms.ForEach(vm => vm.Unit = _operationTimeUnitParameter.ActualUnit);
        }
    }
}
