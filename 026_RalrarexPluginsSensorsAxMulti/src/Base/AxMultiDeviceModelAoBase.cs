/*
 * Extends the shared AxMulti device model for an analog output channel. It builds one list of four
 * voltage and current descriptions on the "PO_ProcessDataOut" ids and reuses it for two signals.
 * One is a PDO signal that also receives a converted list on the "SET_" prefixed id; the other is
 * a measurement value signal. The device function parameter gets four labelled states for the same
 * `UiStates` values, and the rest of the parameters cover supply current, channel voltage
 * set-point errors and nominal range. Each override calls the base first.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus.ErrorActivation;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.SignalDescription;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.AxMulti.Base
{
    /// <summary>
    /// Adds no fields; the output-specific behaviour lives entirely in the two overrides below.
    /// </summary>
    public class AxMultiDeviceModelAoBase : AxMultiDeviceModelBase
    {
        public AxMultiDeviceModelAoBase(
            ISensor sensor,
            IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory,
            IBuilderContainer builderContainer) :
            base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        protected override void AttachSignals()
        {
            // Keeps the base model's signals; the two signals attached below are added to that
            // set.
            base.AttachSignals();

            // Shared by both signals attached below, so a change to a factor, unit or range here
            // affects the PDO signal and the measurement value alike. Ids follow the input
            // pattern, e.g. "PO_ProcessDataOut" + 2 + "_SubIndex1" gives
            // "PO_ProcessDataOut2_SubIndex1".
            var analogNumeric = new List<NumericSignalDescription>
            {
                new NumericSignalDescription(
                    DeviceFunctionParameter.UiStates.Uu_0To10v,
                    "Voltage",
                    "PO_ProcessDataOut" + 1 + "_SubIndex1",
                    0.000361700, Unit.Volt, NumberFormat.FourDecimal, null, precision:100, minValue:0, maxValue:10),
                new NumericSignalDescription(
                    DeviceFunctionParameter.UiStates.Ub_MinPlus10v,
                    "Voltage",
                    "PO_ProcessDataOut" + 2 + "_SubIndex1",
                    0.000361700, Unit.Volt, NumberFormat.FourDecimal, null, precision:100, minValue:-10, maxValue:10),
                new NumericSignalDescription(
                    DeviceFunctionParameter.UiStates.Iu_0to20ma,
                    "Current",
                    "PO_ProcessDataOut" + 3 + "_SubIndex1",
                    0.000723400, Unit.Milliampere, NumberFormat.FourDecimal, null, precision:100, minValue:0, maxValue:20),
                new NumericSignalDescription(
                    DeviceFunctionParameter.UiStates.Iu_4to20ma,
                    "Current",
                    "PO_ProcessDataOut" + 4 + "_SubIndex1",
                    0.000578700, Unit.Milliampere, NumberFormat.FourDecimal, null, 100, 4, 4, 20),
            };

            // Prefix for the ids of the second description list given to the PDO signal.
            var pdoSetIdPreFix = "SET_PO_ProcessDataOut";

            // Builds a parallel list in the same order as `analogNumeric`. Each new entry copies
            // the state flag, title, factor, unit and number format of its source and takes an id
            // built from the prefix.
            var analogNumericToPdoSet = new List<NumericSignalDescription>(analogNumeric.ConvertAll(x => new NumericSignalDescription(
                        x.RequiredStateFlag,
                        x.Title,
                        pdoSetIdPreFix + 1 + "_SubIndex1",
                        x.Factor, x.Unit, x.NumberFormat, null, precision: 100, minValue: 0, maxValue: 0)));


            // Receives two lists: the process-data descriptions and their "SET_" counterparts,
            // both selected through the same function parameter.
            AttachSignal<AnalogUiNumericPdoSignal>()
                .WithMultipleSources(GetParameter<IDeviceFunctionParameter>(), analogNumeric, analogNumericToPdoSet);

            // Reuses `analogNumeric` unchanged, so the measurement value reads the same
            // process-data ids as the PDO signal.
            AttachSignal<MeasurementValueSignal>()
                .WithNumberFormat(NumberFormat.FourDecimal)
                .WithMultipleSources(GetParameter<IDeviceFunctionParameter>(), analogNumeric);
        }

        protected override void AttachParameters()
        {
            // Base parameters are attached first; everything below extends them.
            base.AttachParameters();

            // Replaces the function parameter's states with the four output modes numbered 6 to 9.
            // Each carries a display label, and the parameter is given the volt unit.
            AttachParameter<DeviceFunctionParameter>().WithOverwritingStates(new List<DeviceState>
            {
                new DeviceState(6, DeviceFunctionParameter.UiStates.Uu_0To10v, "[U] Unipolar 0..10V"),
                new DeviceState(7, DeviceFunctionParameter.UiStates.Ub_MinPlus10v, "[U] Bipolar -10..10V"),
                new DeviceState(8, DeviceFunctionParameter.UiStates.Iu_0to20ma, "[I] Unipolar 0..20mA"),
                new DeviceState(9, DeviceFunctionParameter.UiStates.Iu_4to20ma, "[I] Unipolar 4..20mA")
            }).WithUnit(Unit.Volt);

            AttachParameter<SensorSupplyCurrentOverRunParameter>();
            // The channel voltage under and over set-point error parameters are attached only in
            // this output model; the input and RTD models do not add them.
            AttachParameter<ChannelErrorVoltageUnderSetPointParameter>();
            AttachParameter<ChannelErrorVoltageOverSetPointParameter>();
            
            // Titles bind both range checks to the output process data, in contrast to the
            // "(analog in)" titles of the input model.
            AttachParameter<NominalRangeUnderRunParameter>().WithTitle("Nominal range under-run (PDout-Data)");
            AttachParameter<NominalRangeOverRunParameter>().WithTitle("Nominal range over-run (PDout-Data)");

        }
    }
}
