/*
 * Extends the shared AxMulti device model for a resistance temperature channel. It adds a
 * measurement signal with six descriptions keyed by `RtdStates`: five temperature modes in Celsius
 * and one resistance mode in ohm. It also adds the function parameter with the matching states
 * numbered 19 to 24. Notch filter, wire mode and wire-break parameters complete the set. Each
 * override calls the base before adding its own entries.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.SignalDescription;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Wire;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus.ErrorActivation;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Filter;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.AxMulti.Base
{
    /// <summary>
    /// Carries no fields; all RTD-specific setup is in the two overrides.
    /// </summary>
    public class AxMultiDeviceModelRtdBase : AxMultiDeviceModelBase
    {
        public AxMultiDeviceModelRtdBase(
            ISensor sensor,
            IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory,
            IBuilderContainer builderContainer)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }


        protected override void AttachSignals()
        {
            // Attaches the base model's signals before the RTD measurement signal is added.
            base.AttachSignals();

            // No signal-wide number format is set here, unlike the input and output models, so
            // each description's own format applies. The Pt100 4-wire entry uses factor 0.01 with
            // four decimals, while the others use 0.1 or 0.10850694 with three decimals. The digit
            // in each id, such as 19 in "PI_ProcessDataIn19_SubIndex1", equals the `DeviceState`
            // number of the same state below. The resistance entry sets only `maxValue`, leaving
            // its minimum at the constructor's default.
            AttachSignal<MeasurementValueSignal>()
                .WithMultipleSources(GetParameter<IDeviceFunctionParameter>(), new List<NumericSignalDescription>
                {
                    new NumericSignalDescription(
                        DeviceFunctionParameter.RtdStates.Pt100_4wire,
                        "Temperature",
                        "PI_ProcessDataIn" + 19 + "_SubIndex1",
                        0.0100000, Unit.Celsius, NumberFormat.FourDecimal, null, precision:100, minValue:-200f, maxValue:850),
                    new NumericSignalDescription(
                        DeviceFunctionParameter.RtdStates.Pt100_3wire,
                        "Temperature",
                        "PI_ProcessDataIn" + 20 + "_SubIndex1",
                        0.1000000, Unit.Celsius, NumberFormat.ThreeDecimal, null, precision:100, minValue:-200f, maxValue:850),
                    new NumericSignalDescription(
                        DeviceFunctionParameter.RtdStates.Pt1000_4wire,
                        "Temperature",
                        "PI_ProcessDataIn" + 21 + "_SubIndex1",
                        0.1000000, Unit.Celsius, NumberFormat.ThreeDecimal, null, precision:100, minValue:-200f, maxValue:850),
                    new NumericSignalDescription(
                        DeviceFunctionParameter.RtdStates.Pt1000_3wire,
                        "Temperature",
                        "PI_ProcessDataIn" + 22 + "_SubIndex1",
                        0.1000000, Unit.Celsius, NumberFormat.ThreeDecimal, null, precision:100, minValue:-200f, maxValue:850),
                    new NumericSignalDescription(
                        DeviceFunctionParameter.RtdStates.Pt1000_4wire_100ms,
                        "Temperature",
                        "PI_ProcessDataIn" + 23 + "_SubIndex1",
                        0.1000000, Unit.Celsius, NumberFormat.ThreeDecimal, null, precision:100, minValue:-200f, maxValue:850),
                    new NumericSignalDescription(
                        DeviceFunctionParameter.RtdStates.Res_3wire_100ohm,
                        "Resistance",
                        "PI_ProcessDataIn" + 24 + "_SubIndex1",
                        0.10850694, Unit.Ohm, NumberFormat.ThreeDecimal, null, precision:100, maxValue:3000)
                });
        }


        protected override void AttachParameters()
        {
            // Attaches the base parameters first; this class only adds to them.
            base.AttachParameters();

            // Replaces the function parameter's states with six unlabelled RTD modes numbered 19
            // to 24, the same numbers used in the signal ids above.
            AttachParameter<DeviceFunctionParameter>().WithOverwritingStates(new List<DeviceState>
            {
                new DeviceState(19, DeviceFunctionParameter.RtdStates.Pt100_4wire, null),
                new DeviceState(20, DeviceFunctionParameter.RtdStates.Pt100_3wire, null),
                new DeviceState(21, DeviceFunctionParameter.RtdStates.Pt1000_4wire, null),
                new DeviceState(22, DeviceFunctionParameter.RtdStates.Pt1000_3wire, null),
                new DeviceState(23, DeviceFunctionParameter.RtdStates.Pt1000_4wire_100ms, null),
                new DeviceState(24, DeviceFunctionParameter.RtdStates.Res_3wire_100ohm, null),

            });

            // The RTD model adds filter and wiring parameters instead of the range and supply
            // error parameters used by the analog models.
            AttachParameter<NotchFilterParameter>();
            AttachParameter<WireModeParameter>();
            AttachParameter<SensorWireBreakParameter>();
        }
    }
}
