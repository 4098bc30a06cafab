/*
 * Extends the shared AxMulti device model for an analog input channel. After the base class
 * attaches its signals and parameters, this adds a measurement signal whose description depends on
 * the selected device function. It also adds the function parameter with four selectable states,
 * plus supply-current and nominal-range error parameters. The signal descriptions and the
 * parameter states are keyed by the same four `UiStates` values, so each function setting matches
 * one voltage or current description. Both overrides call the base first and then extend its set.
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
    /// Holds no fields of its own; its behaviour comes from the two overrides, which only add
    /// entries on top of what the base model attaches.
    /// </summary>
    public class AxMultiDeviceModelAiBase : AxMultiDeviceModelBase
    {
        public AxMultiDeviceModelAiBase(
            ISensor sensor,
            IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory,
            IBuilderContainer builderContainer) :
            base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        protected override void AttachSignals()
        {
            // Keeps the signals the base model attaches; the measurement signal below is added
            // alongside them.
            base.AttachSignals();

            // Each description is tied to one `UiStates` value, and the function parameter passed
            // with them is what those states belong to. Ids are joined as strings, so
            // "PI_ProcessDataIn" + 1 + "_SubIndex1" gives "PI_ProcessDataIn1_SubIndex1". The 4 to
            // 20 mA entry passes its trailing values by position rather than by name, so their
            // meaning follows the constructor's parameter order.
            AttachSignal<MeasurementValueSignal>()
                .WithNumberFormat(NumberFormat.FourDecimal)
                .WithMultipleSources(GetParameter<IDeviceFunctionParameter>(), new List<NumericSignalDescription>
                {
                    new NumericSignalDescription(
                        DeviceFunctionParameter.UiStates.Uu_0To10v,
                        "Voltage",
                        "PI_ProcessDataIn" + 1 + "_SubIndex1",
                        0.000361700, Unit.Volt, NumberFormat.FourDecimal, null, precision:100, minValue:0, maxValue:10),
                    new NumericSignalDescription(
                        DeviceFunctionParameter.UiStates.Ub_MinPlus10v,
                        "Voltage",
                        "PI_ProcessDataIn" + 2 + "_SubIndex1",
                        0.000361700, Unit.Volt, NumberFormat.FourDecimal, null, precision:100, minValue:-10, maxValue:10),
                    new NumericSignalDescription(
                        DeviceFunctionParameter.UiStates.Iu_0to20ma,
                        "Current",
                        "PI_ProcessDataIn" + 3 + "_SubIndex1",
                        0.000723400, Unit.Milliampere, NumberFormat.FourDecimal, null, precision:100, minValue:0, maxValue:20),
                    new NumericSignalDescription(
                        DeviceFunctionParameter.UiStates.Iu_4to20ma,
                        "Current",
                        "PI_ProcessDataIn" + 4 + "_SubIndex1",
                        0.000578700, Unit.Milliampere, NumberFormat.FourDecimal, null, 100, 4, 4, 20),
                
                });
        }

        protected override void AttachParameters()
        {
            // Runs the base parameter attachment first so the parameters below extend the shared
            // set.
            base.AttachParameters();

            // Replaces the function parameter's states with the four input modes numbered 1 to 4,
            // each matching the digit in its signal's process-data id; the null third argument
            // gives no label, unlike the output model.
            AttachParameter<DeviceFunctionParameter>().WithOverwritingStates(new List<DeviceState>
            {
                new DeviceState(1, DeviceFunctionParameter.UiStates.Uu_0To10v, null),
                new DeviceState(2, DeviceFunctionParameter.UiStates.Ub_MinPlus10v, null),
                new DeviceState(3, DeviceFunctionParameter.UiStates.Iu_0to20ma, null),
                new DeviceState(4, DeviceFunctionParameter.UiStates.Iu_4to20ma, null)
            });

            // Attached with no further configuration, so it keeps whatever title and settings its
            // own type defines.
            AttachParameter<SensorSupplyCurrentOverRunParameter>();
            // The custom titles tie both range checks to the analog input, setting them apart from
            // the "PDout-Data" titles used for the output channel.
            AttachParameter<NominalRangeUnderRunParameter>().WithTitle("Nominal range under-run (analog in)");
            AttachParameter<NominalRangeOverRunParameter>().WithTitle("Nominal range over-run (analog in)");
        }
    }
}
