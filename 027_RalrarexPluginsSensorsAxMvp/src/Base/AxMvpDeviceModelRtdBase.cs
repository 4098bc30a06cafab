/*
 * Configures a device model with four temperature input channels, X0 to X3. For each channel,
 * AttachParameters registers a mode parameter limited to raw states 0 to 11, which select sensor
 * types such as PT100 or NI1000. Each channel also gets a wire mode, warning thresholds and a
 * calculated temperature parameter, plus shared format and conversion time settings. AttachSignals
 * links each channel's measurement signal to its calculated temperature parameter for the unit and
 * to its mode parameter for the factor. GetInactiveValueFuncFor turns readings of a channel whose
 * mode is inactive into NaN. Both overrides run the base version first.
 */
using System.Collections.Generic;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Plugins.Sensors.AxMvp.Parameters;

namespace Ralrarex.Plugins.Sensors.AxMvp.Base
{
    public class AxMvpDeviceModelRtdBase : AxMvpDeviceModelBase
    {
        public AxMvpDeviceModelRtdBase(ISensor sensor, IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        protected override void AttachSignals()
        {
            base.AttachSignals();

            // Each signal uses its own channel's pair of parameters. The generic method group
            // fixes which mode parameter the NaN check reads, so X0's readings depend only on
            // AnalogModeX0Parameter.
            AttachSignal<MeasurementValueX0Signal>()
                .WithUnitProvidingParameter<CalculatedTemperatureX0Parameter>()
                .WithFactorProvidingParameter<AnalogModeX0Parameter>()
                .WithNaNThresholdForScaledValue(GetInactiveValueFuncFor<AnalogModeX0Parameter>);

            AttachSignal<MeasurementValueX1Signal>()
                .WithUnitProvidingParameter<CalculatedTemperatureX1Parameter>()
                .WithFactorProvidingParameter<AnalogModeX1Parameter>()
                .WithNaNThresholdForScaledValue(GetInactiveValueFuncFor<AnalogModeX1Parameter>);

            AttachSignal<MeasurementValueX2Signal>()
                .WithUnitProvidingParameter<CalculatedTemperatureX2Parameter>()
                .WithFactorProvidingParameter<AnalogModeX2Parameter>()
                .WithNaNThresholdForScaledValue(GetInactiveValueFuncFor<AnalogModeX2Parameter>);

            AttachSignal<MeasurementValueX3Signal>()
                .WithUnitProvidingParameter<CalculatedTemperatureX3Parameter>()
                .WithFactorProvidingParameter<AnalogModeX3Parameter>()
                .WithNaNThresholdForScaledValue(GetInactiveValueFuncFor<AnalogModeX3Parameter>);
        }

        protected override void AttachParameters()
        {
            base.AttachParameters();

            // The mode parameter takes its unit from the same calculated temperature parameter the
            // matching signal uses, so signal and mode share one unit source.
            AttachParameter<AnalogModeX0Parameter>()
                .WithOverwritingStates(GetDeviceRtdStates())
                .WithUnitProvidingParameter<CalculatedTemperatureX0Parameter>();
            AttachParameter<AnalogModeX1Parameter>()
                .WithOverwritingStates(GetDeviceRtdStates())
                .WithUnitProvidingParameter<CalculatedTemperatureX1Parameter>();
            AttachParameter<AnalogModeX2Parameter>()
                .WithOverwritingStates(GetDeviceRtdStates())
                .WithUnitProvidingParameter<CalculatedTemperatureX2Parameter>();
            AttachParameter<AnalogModeX3Parameter>()
                .WithOverwritingStates(GetDeviceRtdStates())
                .WithUnitProvidingParameter<CalculatedTemperatureX3Parameter>();

            AttachParameter<WireModeX0Parameter>();
            AttachParameter<WireModeX1Parameter>();
            AttachParameter<WireModeX2Parameter>();
            AttachParameter<WireModeX3Parameter>();

            AttachParameter<LowerWarningThresholdX0Parameter>();
            AttachParameter<LowerWarningThresholdX1Parameter>();
            AttachParameter<LowerWarningThresholdX2Parameter>();
            AttachParameter<LowerWarningThresholdX3Parameter>();

            AttachParameter<UpperWarningThresholdX0Parameter>();
            AttachParameter<UpperWarningThresholdX1Parameter>();
            AttachParameter<UpperWarningThresholdX2Parameter>();
            AttachParameter<UpperWarningThresholdX3Parameter>();

            AttachParameter<TemperatureFormatParameter>();

            AttachParameter<ConversionTimeParameter>();

            // These are referenced by type in the signal and mode setup above and are registered
            // here, at the end of the list.
            AttachParameter<CalculatedTemperatureX0Parameter>();
            AttachParameter<CalculatedTemperatureX1Parameter>();
            AttachParameter<CalculatedTemperatureX2Parameter>();
            AttachParameter<CalculatedTemperatureX3Parameter>();
        }

        /// <summary>
        /// Raw mode value 0 is Inactive, and values 1 to 11 select sensor types. The values do not
        /// follow name order: PT50 is 7 and PT10 is 8. Each call returns a new list, one per mode
        /// parameter.
        /// </summary>
        private List<DeviceState> GetDeviceRtdStates()
        {
            return new List<DeviceState>
            {
                new DeviceState(0, DeviceFunctionParameter.RtdStates.Inactive),
                new DeviceState(1, DeviceFunctionParameter.RtdStates.PT100),
                new DeviceState(2, DeviceFunctionParameter.RtdStates.PT200),
                new DeviceState(3, DeviceFunctionParameter.RtdStates.PT500),
                new DeviceState(4, DeviceFunctionParameter.RtdStates.PT1000),
                new DeviceState(5, DeviceFunctionParameter.RtdStates.NI100),
                new DeviceState(6, DeviceFunctionParameter.RtdStates.NI120),
                new DeviceState(7, DeviceFunctionParameter.RtdStates.PT50),
                new DeviceState(8, DeviceFunctionParameter.RtdStates.PT10),
                new DeviceState(9, DeviceFunctionParameter.RtdStates.NI200),
                new DeviceState(10, DeviceFunctionParameter.RtdStates.NI500),
                new DeviceState(11, DeviceFunctionParameter.RtdStates.NI1000)
            };
        }

        /// <summary>
        /// Returns NaN when the mode parameter of type T exists and reports inactive. Otherwise it
        /// returns value unchanged, which includes the case where no such parameter is found.
        /// Example: with AnalogModeX2Parameter inactive, 21.4 becomes NaN; once a sensor type is
        /// set, 21.4 passes through.
        /// </summary>
        private double GetInactiveValueFuncFor<T>(double value)
            where T : IAnalogModeParameter
        {
            return GetParameter<T>() is { } parameter && parameter.IsInactive() ? double.NaN : value;
        }
    }
}
