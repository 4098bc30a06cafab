/*
 * Defines an abstract device model for the IO-Link variant of the PTxx sensors and registers its
 * signals, one command, its parameters, a calibration parameter collection and one validator. Each
 * of the five signals gets three descriptions, one per temperature state of the display control
 * value parameter, so the active state picks which process-data ID feeds the signal. BuildSignalId
 * turns a state and a sub-index into that ID. AttachSignals, AttachCommands and AttachParameters
 * add their own items first and then call the base version.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using System;
using System.Collections.Generic;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.FactorySettings;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.MeasurementValues;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Output;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.SignalDescription;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Validators;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.PTxx;

public abstract class PTxxIolDeviceModelBase : PTxxDeviceModelBase
{
    #region Constructors

    /// <summary>
    /// Holds no state of its own and hands all four dependencies straight to PTxxDeviceModelBase.
    /// </summary>
    protected PTxxIolDeviceModelBase(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer) : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    {
    }

    #endregion

    #region Implementation of abstract methods

    /// <summary>
    /// Each signal's second BuildSignalId argument is its sub-index: Output 1 uses 1, alarm state
    /// 2, configuration-valid state 3, measurement value 5 and output current 6, the same for all
    /// three temperature states.
    /// </summary>
    protected override void AttachSignals()
    {
        // Unlike the signals below, Output 1 takes the fixed title "Output 1" rather than a
        // TitleSource.
        AttachSignal<Output1Signal>()
            .WithMultipleSources(
                GetParameter<IDisplayControlValueParameter>(),
                new List<NumericSignalDescription>
                {
                    new(DisplayControlValueParameter.States.TemperatureCelsius, "Output 1", BuildSignalId(DisplayControlValueParameter.States.TemperatureCelsius, 1), 1, Unit.None, NumberFormat.Integer),
                    new(DisplayControlValueParameter.States.TemperatureFahrenheit, "Output 1", BuildSignalId(DisplayControlValueParameter.States.TemperatureFahrenheit, 1), 1, Unit.None, NumberFormat.Integer),
                    new(DisplayControlValueParameter.States.TemperatureKelvin, "Output 1", BuildSignalId(DisplayControlValueParameter.States.TemperatureKelvin, 1), 1, Unit.None, NumberFormat.Integer)
                });
        
        AttachSignal<AlarmStateSignal>()
            .WithMultipleSources(
                GetParameter<IDisplayControlValueParameter>(),
                new List<NumericSignalDescription>
                {
                    new(DisplayControlValueParameter.States.TemperatureCelsius, TitleSource.Descriptor, BuildSignalId(DisplayControlValueParameter.States.TemperatureCelsius, 2), 1, Unit.None, NumberFormat.Integer),
                    new(DisplayControlValueParameter.States.TemperatureFahrenheit, TitleSource.Descriptor, BuildSignalId(DisplayControlValueParameter.States.TemperatureFahrenheit, 2), 1, Unit.None, NumberFormat.Integer),
                    new(DisplayControlValueParameter.States.TemperatureKelvin, TitleSource.Descriptor, BuildSignalId(DisplayControlValueParameter.States.TemperatureKelvin, 2), 1, Unit.None, NumberFormat.Integer)
                });
        
        AttachSignal<ConfigurationValidStateSignal>()
            .WithMultipleSources(
                GetParameter<IDisplayControlValueParameter>(),
                new List<NumericSignalDescription>
                {
                    new(DisplayControlValueParameter.States.TemperatureCelsius, TitleSource.Descriptor, BuildSignalId(DisplayControlValueParameter.States.TemperatureCelsius, 3), 1, Unit.None, NumberFormat.Integer),
                    new(DisplayControlValueParameter.States.TemperatureFahrenheit, TitleSource.Descriptor, BuildSignalId(DisplayControlValueParameter.States.TemperatureFahrenheit, 3), 1, Unit.None, NumberFormat.Integer),
                    new(DisplayControlValueParameter.States.TemperatureKelvin, TitleSource.Descriptor, BuildSignalId(DisplayControlValueParameter.States.TemperatureKelvin, 3), 1, Unit.None, NumberFormat.Integer)
                });
        
        // The measurement title comes from TitleSource.StateFlag, unlike the other signals, which
        // use TitleSource.Descriptor.
        AttachSignal<MeasurementValueSignal>()
            .WithMultipleSources(
                GetParameter<IDisplayControlValueParameter>(),
                new List<NumericSignalDescription>
                {
                    new(DisplayControlValueParameter.States.TemperatureCelsius, TitleSource.StateFlag, BuildSignalId(DisplayControlValueParameter.States.TemperatureCelsius, 5), 1, Unit.None, NumberFormat.Integer),
                    new(DisplayControlValueParameter.States.TemperatureFahrenheit, TitleSource.StateFlag, BuildSignalId(DisplayControlValueParameter.States.TemperatureFahrenheit, 5), 1, Unit.None, NumberFormat.Integer),
                    new(DisplayControlValueParameter.States.TemperatureKelvin, TitleSource.StateFlag, BuildSignalId(DisplayControlValueParameter.States.TemperatureKelvin, 5), 1, Unit.None, NumberFormat.Integer)
                });
        
        AttachSignal<OutputCurrentSignal>()
            .WithMultipleSources(
                GetParameter<IDisplayControlValueParameter>(),
                new List<NumericSignalDescription>
                {
                    new(DisplayControlValueParameter.States.TemperatureCelsius, TitleSource.Descriptor, BuildSignalId(DisplayControlValueParameter.States.TemperatureCelsius, 6), 1, Unit.None, NumberFormat.Integer),
                    new(DisplayControlValueParameter.States.TemperatureFahrenheit, TitleSource.Descriptor, BuildSignalId(DisplayControlValueParameter.States.TemperatureFahrenheit, 6), 1, Unit.None, NumberFormat.Integer),
                    new(DisplayControlValueParameter.States.TemperatureKelvin, TitleSource.Descriptor, BuildSignalId(DisplayControlValueParameter.States.TemperatureKelvin, 6), 1, Unit.None, NumberFormat.Integer)
                });

        // The base signals are attached only after the five above.
        base.AttachSignals();
    }
    
    protected override void AttachCommands()
    {
        // The factory reset is the only command this class adds before the base ones.
        AttachCommand<FactoryResetCommand>();
        
        base.AttachCommands();
    }

    /// <summary>
    /// The display control value selects the signals' sources (and the unit the documents show),
    /// so it is attached with the model's parameters, with the three temperature units the signals
    /// describe, each coded by its state's value. The unit selection the groups and converters read
    /// is the same variable, its states flagged with their units.
    /// </summary>
    protected override void AttachParameters()
    {
        var displayControlValue = AttachParameter<DisplayControlValueParameter>();
        // The unit selection reads sub-index 1 of V_DisplayControlValues.
        var unitSelection = AttachParameter<UnitSelectionStateParameter>().WithVariableId("V_DisplayControlValues").WithSubIndex(1);
        // This array lists the same three states that AttachSignals describes and BuildSignalId
        // handles. A state added here but not in BuildSignalId would get an empty signal ID.
        foreach (var state in new[] { DisplayControlValueParameter.States.TemperatureCelsius, DisplayControlValueParameter.States.TemperatureFahrenheit, DisplayControlValueParameter.States.TemperatureKelvin })
        {
            // The enum's integer value is the state code, and the same code keys the matching unit
            // on the unit selection in the next line.
            displayControlValue.WithState((int)state, state);
            unitSelection.WithState((int)state, DisplayStateToUnit(state));
        }

        base.AttachParameters();
    }

    protected override void AttachParameterCollections()
    {
        // The six entries are three calibration points taken in order, each as a measured value
        // followed by its calibration value, both at the point's sub-index 1, 2 or 3. Each call
        // assigns a new collection to CalibrationParameters.
        CalibrationParameters = new ParameterCollection(new[]
        {
            CreateCalibrationFloatParameter("V_PV1_Custom_Calibration_Measured_Values", 1),
            CreateCalibrationFloatParameter("V_PV1_Custom_Calibration_Values", 1),
            CreateCalibrationFloatParameter("V_PV1_Custom_Calibration_Measured_Values", 2),
            CreateCalibrationFloatParameter("V_PV1_Custom_Calibration_Values", 2),
            CreateCalibrationFloatParameter("V_PV1_Custom_Calibration_Measured_Values", 3),
            CreateCalibrationFloatParameter("V_PV1_Custom_Calibration_Values", 3),
        });
    }

    protected override void AttachValidators()
    {
        // This is the only validator attached here.
        AttachValidator(new IoddValidator(1));
    }

    #endregion
    
    #region Private methods

    /// <summary>
    /// Builds "PI_ProcessDataIn_" + the unit's constant + "_SubIndex" + subIndex. For example,
    /// TemperatureKelvin with sub-index 3 gives "PI_ProcessDataIn_" + SignalIdKelvin +
    /// "_SubIndex3".
    /// </summary>
    private static string BuildSignalId(Enum displayState, int subIndex)
    {
        // Stays empty when the argument is some other enum type or some other state, so the caller
        // gets an empty ID rather than an exception.
        string result = string.Empty;

        // The type test must come before the casts, because casting an Enum boxed as a different
        // enum type to DisplayControlValueParameter.States throws InvalidCastException.
        if (displayState is DisplayControlValueParameter.States)
        {
            // The three tests are independent ifs, not else-ifs. A state equals at most one of
            // them, so at most one assignment happens.
            if ((DisplayControlValueParameter.States)displayState == DisplayControlValueParameter.States.TemperatureCelsius)
            {
                result = "PI_ProcessDataIn_" + SignalIdCelsius + "_SubIndex" + subIndex;
            }
                
            if ((DisplayControlValueParameter.States)displayState == DisplayControlValueParameter.States.TemperatureFahrenheit)
            {
                result = "PI_ProcessDataIn_" + SignalIdFahrenheit + "_SubIndex" + subIndex;
            }
                
            if ((DisplayControlValueParameter.States)displayState == DisplayControlValueParameter.States.TemperatureKelvin)
            {
                result = "PI_ProcessDataIn_" + SignalIdKelvin + "_SubIndex" + subIndex;
            }
        }

        return result;
    }

    #endregion
    
    #region Private fields
    
    /// <summary>
    /// These exact strings go verbatim into every signal ID built above. Editing one changes the
    /// IDs of all five signals for that unit.
    /// </summary>
    private const string SignalIdCelsius = "Celcius";
    private const string SignalIdFahrenheit = "Farenheit";
    private const string SignalIdKelvin = "Kelvin";

    #endregion
}
