/*
 * Configures a device model with four analog input channels, X0 to X3, each able to measure
 * voltage or current. AttachParameters registers one analog mode parameter per channel, giving it
 * the raw mode values 0 to 6 and a sub-index from 1 to 4. It also registers per-channel warning
 * thresholds and shared settings. AttachSignals ties each channel's measurement signal to that
 * channel's mode parameter and to a set of signal descriptions, one per mode, all read from the
 * process data path for the matching sub-index. Both overrides call the base version first, so
 * these members are added on top of those of AxMvpDeviceModelBase.
 */
using System.Collections.Generic;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.SignalDescription;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.AxMvp.Parameters;

namespace Ralrarex.Plugins.Sensors.AxMvp.Base
{
    public class AxMvpDeviceModelMultBase : AxMvpDeviceModelBase
    {
        public AxMvpDeviceModelMultBase(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        protected override void AttachSignals()
        {
            base.AttachSignals();

            // Channel number and sub-index string are offset by one: X0 reads sub-index "1" and X3
            // reads "4", matching the WithSubIndex values given to the mode parameters below.
            AttachSignal<MeasurementValueX0Signal>()
                .WithMultipleSources(GetParameter<IAnalogModeX0Parameter>(), GetNumericSignalDescriptions("1"));

            AttachSignal<MeasurementValueX1Signal>()
                .WithMultipleSources(GetParameter<IAnalogModeX1Parameter>(), GetNumericSignalDescriptions("2"));

            AttachSignal<MeasurementValueX2Signal>()
                .WithMultipleSources(GetParameter<IAnalogModeX2Parameter>(), GetNumericSignalDescriptions("3"));

            AttachSignal<MeasurementValueX3Signal>()
                .WithMultipleSources(GetParameter<IAnalogModeX3Parameter>(), GetNumericSignalDescriptions("4"));
        }

        protected override void AttachParameters()
        {
            base.AttachParameters();

            // Each call to GetDeviceUiStates builds a new list, so the four mode parameters never
            // share one list instance.
            AttachParameter<AnalogModeX0Parameter>().WithOverwritingStates(GetDeviceUiStates()).WithSubIndex(1);
            AttachParameter<AnalogModeX1Parameter>().WithOverwritingStates(GetDeviceUiStates()).WithSubIndex(2);
            AttachParameter<AnalogModeX2Parameter>().WithOverwritingStates(GetDeviceUiStates()).WithSubIndex(3);
            AttachParameter<AnalogModeX3Parameter>().WithOverwritingStates(GetDeviceUiStates()).WithSubIndex(4);

            AttachParameter<LowerWarningThresholdX0Parameter>();
            AttachParameter<LowerWarningThresholdX1Parameter>();
            AttachParameter<LowerWarningThresholdX2Parameter>();
            AttachParameter<LowerWarningThresholdX3Parameter>();

            AttachParameter<UpperWarningThresholdX0Parameter>();
            AttachParameter<UpperWarningThresholdX1Parameter>();
            AttachParameter<UpperWarningThresholdX2Parameter>();
            AttachParameter<UpperWarningThresholdX3Parameter>();

            AttachParameter<ConversionTimeParameter>();

            // The short-circuit diagnosis parameter is registered with
            // DetailedDeviceStateParameter as its dependent parameter. The qualified name takes
            // the class from the Diagnosis namespace under Parameters.
            AttachParameter<Parameters.Diagnosis.SensorSupplyShortCircuitParameter>()
                .WithDependentParameter<DetailedDeviceStateParameter>();
        }
        
        /// <summary>
        /// Maps each raw mode value from 0 to 6 to a UI state. The same UI states key the
        /// descriptions in GetNumericSignalDescriptions, so a mode added here without a matching
        /// entry there has no description in this class.
        /// </summary>
        private List<DeviceState> GetDeviceUiStates()
        {
            return new List<DeviceState>
            {
                new DeviceState(0, DeviceFunctionParameter.UiStates.Inactive),
                new DeviceState(1, DeviceFunctionParameter.UiStates.Range10),
                new DeviceState(2, DeviceFunctionParameter.UiStates.Range11_BIPOLAR),
                new DeviceState(3, DeviceFunctionParameter.UiStates.Range5),
                new DeviceState(4, DeviceFunctionParameter.UiStates.Range6_BIPOLAR),
                new DeviceState(5, DeviceFunctionParameter.UiStates.Range7_20MA),
                new DeviceState(6, DeviceFunctionParameter.UiStates.Range8_4_20MA)
            };
        }

        /// <summary>
        /// Builds one description per UI state for the channel whose sub-index is given, all
        /// sharing one input path; for example, index "2" yields "PI_ProcessDataIn_SubIndex2".
        /// Voltage modes use volts and current modes use milliamperes. The Inactive entry maps
        /// every raw value to NaN through its lambda, while the other entries pass null in that
        /// position.
        /// </summary>
        private List<NumericSignalDescription> GetNumericSignalDescriptions(string index)
        {
            string inputPath = "PI_ProcessDataIn_SubIndex" + index;
            return new List<NumericSignalDescription>
            {
                new NumericSignalDescription(DeviceFunctionParameter.UiStates.Inactive, "Inactive", inputPath, 1, Unit.None, NumberFormat.OneDecimal,
                    _ => double.NaN, 100),
                new NumericSignalDescription(DeviceFunctionParameter.UiStates.Range10, "Voltage", inputPath, 0.0003617, Unit.Volt, NumberFormat.FourDecimal, null, 100, yMaxDefault:10),
                new NumericSignalDescription(DeviceFunctionParameter.UiStates.Range11_BIPOLAR, "Voltage", inputPath, 0.0003617, Unit.Volt, NumberFormat.FourDecimal, null, 100, yMinDefault:-10, yMaxDefault:10),
                new NumericSignalDescription(DeviceFunctionParameter.UiStates.Range5, "Voltage", inputPath, 0.00018085, Unit.Volt, NumberFormat.FourDecimal, null, 100, yMaxDefault:5),
                new NumericSignalDescription(DeviceFunctionParameter.UiStates.Range6_BIPOLAR, "Voltage", inputPath, 0.00018085, Unit.Volt, NumberFormat.FourDecimal, null, 100, yMinDefault:-5, yMaxDefault:5),
                new NumericSignalDescription(DeviceFunctionParameter.UiStates.Range7_20MA, "Current", inputPath, 0.0007234, Unit.Milliampere,NumberFormat.FourDecimal, null, 100, yMaxDefault:20),
                new NumericSignalDescription(DeviceFunctionParameter.UiStates.Range8_4_20MA, "Current", inputPath, 0.0005787, Unit.Milliampere, NumberFormat.FourDecimal, null, 100, 4, 4, 20)
            };
        }
    }
}
