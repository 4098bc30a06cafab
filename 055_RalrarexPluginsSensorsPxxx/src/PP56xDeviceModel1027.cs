/*
 * Describes a pressure device model: it registers the parameters, signals and commands for the
 * device and ties each measured value to the current pressure unit. Each of the three Attach
 * overrides chains builder calls that set ids, titles, sub-indexes, number formats and the
 * unit-providing parameter, and calls its base implementation either before or after adding its
 * own entries. Every state and numeric signal gets a list of two source descriptions, one for Bar
 * and one for Psi, passed together with the pressure unit parameter so that each source is keyed
 * to a unit value. The private helpers build those lists from a sub-index, producing ids such as
 * PI_ProcessDataIn_Bar_SubIndex3.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Display;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc.MinMax;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Hysteresis;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Hysteresis;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Output;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.SignalDescription;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Pxxx.Parameters;

namespace Ralrarex.Plugins.Sensors.Pxxx;

public sealed class PP56xDeviceModel1027 : PxxxDeviceModelBase
{
    /// <summary>
    /// Only forwards its arguments to the base class and keeps no state of its own, so all
    /// behaviour specific to this model comes from the overrides below.
    /// </summary>
    public PP56xDeviceModel1027(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer) : base(sensor,
        variableSyncManager, deviceCommandFactory, builderContainer)
    {
    }

    /// <summary>
    /// Looks the unit parameter up through GetParameter on every access instead of caching it.
    /// </summary>
    public override IDeviceParameter MeasurementUnitParameter => GetParameter<IPressureUnitParameter>();

    public override string MeasurementName => "Pressure";

    /// <summary>
    /// Reads the unit from the parameter on each access, so it follows the current pressure unit
    /// setting rather than a value fixed at construction.
    /// </summary>
    public override Unit MeasurementUnit => GetParameter<IPressureUnitParameter>().Unit;

    /// <summary>
    /// Also passed to the four display limit parameters below, so they show the same number of
    /// decimals as the measurement.
    /// </summary>
    public override NumberFormat MeasurementNumberFormat => NumberFormat.FiveDecimal;

    protected override void AttachSignals()
    {
        // Base signals are attached first, and the signals added here come after them.
        base.AttachSignals();

        // Sub-indexes 1, 2 and 3 feed the SSC1, SSC2 and alarm state signals; for SSC1 the two
        // sources read PI_ProcessDataIn_Bar_SubIndex1 and PI_ProcessDataIn_Psi_SubIndex1.
        AttachSignal<Ssc1StateSignal>()
            .WithMultipleSources(GetParameter<IPressureUnitParameter>(), GetStateSignalDescriptions("SSC1", 1));

        AttachSignal<Ssc2StateSignal>()
            .WithMultipleSources(GetParameter<IPressureUnitParameter>(), GetStateSignalDescriptions("SSC2", 2));

        AttachSignal<AlarmStateSignal>()
            .WithMultipleSources(GetParameter<IPressureUnitParameter>(), GetStateSignalDescriptions("Active alarms", 3));

        // The output signals are given their own ids and titles, while their unit-keyed sources
        // still come from sub-indexes 5 and 6.
        AttachSignal<Output1Signal>()
            .WithId("PI_ProcessDataIn_SubIndex5")
            .WithTitle("Out of Range (+)")
            .WithMultipleSources(GetParameter<IPressureUnitParameter>(), GetStateSignalDescriptions("Out of range (+)", 5));

        AttachSignal<Output2Signal>()
            .WithId("PI_ProcessDataIn_SubIndex6")
            .WithTitle("Out of Range (-)")
            .WithMultipleSources(GetParameter<IPressureUnitParameter>(), GetStateSignalDescriptions("Out of range (-)", 6));

        // The measured value reads sub-index 7 and, unlike the state signals, also names
        // PressureUnitParameter as its unit provider.
        AttachSignal<MeasurementValueSignal>()
            .WithId("PI_ProcessDataIn_SubIndex7")
            .WithTitle("Pressure")
            .WithMultipleSources(GetParameter<IPressureUnitParameter>(), GetNumericSignalDescriptions(7))
            .WithUnitProvidingParameter<PressureUnitParameter>();
    }

    protected override void AttachCommands()
    {
        // Attached before the base commands, so Auto zero comes ahead of them.
        AttachCommand<PresetPositionCommand>()
            .WithTitle("Auto zero");

        base.AttachCommands();
    }

    protected override void AttachParameters()
    {
        // The unit parameter is attached first, and most parameters below name it as their unit
        // provider.
        AttachParameter<PressureUnitParameter>();
        AttachParameter<MeasurementTypeParameter>();

        AttachParameter<AnalogOutputScaleValueAt4MaParameter>()
            .WithUnitProvidingParameter<PressureUnitParameter>()
            .WithTitlePrefix(MeasurementName);

        AttachParameter<AnalogOutputScaleValueAt2MaParameter>()
            .WithUnitProvidingParameter<PressureUnitParameter>()
            .WithTitlePrefix(MeasurementName);

        // Min and max share the V_MdcDescriptor variable id and set no sub-index.
        AttachParameter<MdcMinRangeFloatParameter>()
            .WithVariableId("V_MdcDescriptor")
            .WithUnitProvidingParameter<PressureUnitParameter>();

        AttachParameter<MdcMaxRangeFloatParameter>()
            .WithVariableId("V_MdcDescriptor")
            .WithUnitProvidingParameter<PressureUnitParameter>();

        // Both SSC1 set points share V_SSP_SSC01_Param and are told apart by sub-indexes 1 and 2,
        // while hysteresis sits in the config variable at sub-index 3.
        AttachParameter<Ssc1SetPoint1FloatParameter>()
            .WithVariableId("V_SSP_SSC01_Param")
            .WithSubIndex(1)
            .WithTitle("Set point 1")
            .WithUnitProvidingParameter<PressureUnitParameter>();

        AttachParameter<Ssc1SetPoint2FloatParameter>()
            .WithVariableId("V_SSP_SSC01_Param")
            .WithSubIndex(2)
            .WithTitle("Set point 2")
            .WithUnitProvidingParameter<PressureUnitParameter>();

        // Uses the General number format instead of the measurement's FiveDecimal format.
        AttachParameter<Ssc1HysteresisWidthFloatParameter>()
            .WithVariableId("V_SSP_SSC01_Config")
            .WithSubIndex(3)
            .WithTitle("Hysteresis")
            .WithNumberFormat(NumberFormat.General)
            .WithUnitProvidingParameter<PressureUnitParameter>();

        AttachParameter<Ssc2SetPoint1FloatParameter>()
            .WithVariableId("V_SSP_SSC02_Param")
            .WithTitle("Set point 1")
            .WithUnitProvidingParameter<PressureUnitParameter>();

        AttachParameter<Ssc2SetPoint2FloatParameter>()
            .WithVariableId("V_SSP_SSC02_Param")
            .WithTitle("Set point 2")
            .WithUnitProvidingParameter<PressureUnitParameter>();

        AttachParameter<Ssc2HysteresisWidthFloatParameter>()
            .WithVariableId("V_SSP_SSC02_Config")
            .WithSubIndex(3)
            .WithTitle("Hysteresis")
            .WithNumberFormat(NumberFormat.General)
            .WithUnitProvidingParameter<PressureUnitParameter>();

        AttachParameter<DisplayMaxDecimalsParameter>();

        // Replaces the parameter's states with two raw values: 0 maps to Disabled and 1 maps to
        // OnePoint.
        AttachParameter<CustomCalibrationSettingsParameter>()
            .WithOverwritingStates(new[]
            {
                new DeviceState(0, CustomCalibrationSettingsParameter.States.Disabled),
                new DeviceState(1, CustomCalibrationSettingsParameter.States.OnePoint),
            });
        AttachParameter<CustomCalibrationCalibratedValuesParameter>()
            .WithUnitProvidingParameter<PressureUnitParameter>();

        AttachParameter<DisplayWarningLowLimitParameter>()
            .WithUnitProvidingParameter<PressureUnitParameter>()
            .WithNumberFormat(MeasurementNumberFormat);
        AttachParameter<DisplayWarningHighLimitParameter>()
            .WithUnitProvidingParameter<PressureUnitParameter>()
            .WithNumberFormat(MeasurementNumberFormat);
        AttachParameter<DisplayErrorLowLimitParameter>()
            .WithUnitProvidingParameter<PressureUnitParameter>()
            .WithNumberFormat(MeasurementNumberFormat);
        AttachParameter<DisplayErrorHighLimitParameter>()
            .WithUnitProvidingParameter<PressureUnitParameter>()
            .WithNumberFormat(MeasurementNumberFormat);

        AttachParameter<InputSimulationValueParameter>()
            .WithUnitProvidingParameter<PressureUnitParameter>()
            .WithTitlePrefix(MeasurementName);

        // Base parameters are attached last, after all of the pressure-specific ones.
        base.AttachParameters();
    }

    /// <summary>
    /// Both entries share the display name and differ only in unit and id. For example, name SSC2
    /// with subIndex 2 gives PI_ProcessDataIn_Bar_SubIndex2 and PI_ProcessDataIn_Psi_SubIndex2. The
    /// final argument is passed through unchanged for both.
    /// </summary>
    private List<StateSignalDescription> GetStateSignalDescriptions(string name, int subIndex)
    {
        return new List<StateSignalDescription>
        {
            new(Unit.Bar, name, $"PI_ProcessDataIn_Bar_SubIndex{subIndex}", 100),
            new(Unit.Psi, name, $"PI_ProcessDataIn_Psi_SubIndex{subIndex}", 100),
        };
    }

    /// <summary>
    /// Builds the same two Bar and Psi sources as the state helper, but as numeric descriptions
    /// whose ids come from BuildSignalId and whose names are the unit names.
    /// </summary>
    private List<NumericSignalDescription> GetNumericSignalDescriptions(int subIndex)
    {
        return new List<NumericSignalDescription>
        {
            new(Unit.Bar, "Bar", BuildSignalId(Unit.Bar, subIndex), 1, Unit.Bar),
            new(Unit.Psi, "Psi", BuildSignalId(Unit.Psi, subIndex), 1, Unit.Psi),
        };
    }

    /// <summary>
    /// Builds the process data id for a unit and sub-index. For example, Unit.Psi with 7 gives
    /// "PI_ProcessDataIn_Psi_SubIndex7".
    /// </summary>
    private static string BuildSignalId(Enum displayState, int subIndex)
    {
        {
            // Any enum that is not a Unit, and any Unit other than Bar or Psi, falls through to
            // string.Empty. A new unit therefore needs a case here as well as an entry in both
            // description lists.
            if (displayState is Unit unitState)
            {
                switch (unitState)
                {
                    case Unit.Bar:
                        return $"PI_ProcessDataIn_Bar_SubIndex{subIndex}";
                    case Unit.Psi:
                        return $"PI_ProcessDataIn_Psi_SubIndex{subIndex}";
                }
            }
        } return string.Empty;
    }
}
