/*
 * Shared device model for PF20x sensors. It attaches the common parameters, the process data
 * signals, a factory reset command and an IODD validator, and subclasses add only their output pin
 * function parameters on top. Each signal reads a process data entry whose id joins a Celsius or
 * Fahrenheit prefix with a subindex, and the temperature unit parameter decides which of the two
 * entries is read. AttachSignals fetches parameters through GetParameter, so it relies on
 * AttachParameters having attached them. The public constants hold fixed titles, units and numeric
 * ranges that, per their own comment, the device cannot update.
 */
using System.Collections.Generic;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.FactorySettings;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Flow;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Flow;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Output;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Temperature;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.SignalDescription;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Validators;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.PF20x
{
    /// <summary>
    /// Abstract base for the two shown PF20x models; both override AttachParameters and call this
    /// implementation before adding their own parameters.
    /// </summary>
    public abstract class PF20xDeviceModelBase : DeviceModelBase, IPF20xDeviceModel
    {
        #region Member Variables

        // The PD in section name - E.g "V_PD_InT_C_SubIndex1",
        protected const string CelsiusPdiSignalBaseId = "V_PD_InT_C_SubIndex";
        /// <summary>
        /// The suffix is a subindex digit, so Fahrenheit subindex 5 becomes "V_PD_InT_F_SubIndex5".
        /// The two prefixes differ only in the C or F letter, which lets every signal pair its
        /// entries by the same digit.
        /// </summary>
        protected const string FahrenheitPdiSignalBaseId = "V_PD_InT_F_SubIndex";

        // Constants for some default values (These cannot be updated from the device)
        public const string Output2AnalogStartCurrentTitle = "Start value (4 mA)";
        /// <summary>
        /// The bracketed values match the range minimums below: 4 mA is AnalogOutputCurrentMinRange
        /// and 0 V is AnalogOutputVoltageMinRange.
        /// </summary>
        public const string Output2AnalogStartVoltageTitle = "Start value (0 V)";

        /// <summary>
        /// The bracketed values match the range maximums below: 20 mA is
        /// AnalogOutputCurrentMaxRange and 10 V is AnalogOutputVoltageMaxRange.
        /// </summary>
        public const string Output2AnalogStopCurrentTitle = "Stop value (20 mA)";
        public const string Output2AnalogStopVoltageTitle = "Stop value (10 V)";

        /// <summary>
        /// A raw flow speed scaled by HundredthScaleFactor yields a value in this unit.
        /// </summary>
        public const Unit FlowSpeedUnit = Unit.MeterPerSecond;

        /// <summary>
        /// Pairs with the 4 to 20 range constants for the current variant of the analog output.
        /// </summary>
        public const Unit AnalogOutputCurrentUnit = Unit.Milliampere;
        /// <summary>
        /// Pairs with the 0 to 10 range constants for the voltage variant of the analog output.
        /// </summary>
        public const Unit AnalogOutputVoltageUnit = Unit.Volt;

        /// <summary>
        /// Unit for flow volume, used with the 0 to 100_000 range constants.
        /// </summary>
        public const Unit FlowVolumeUnit = Unit.CubicMetersPerHour;

        // Constants
        public const double HundredthScaleFactor = 0.01;

        /// <summary>
        /// Lower bound of the analog current range; it equals the 4 mA in the start title above.
        /// </summary>
        public const int AnalogOutputCurrentMinRange = 4;
        public const int AnalogOutputCurrentMaxRange = 20;

        /// <summary>
        /// Lower bound of the voltage range; unlike the current range, it starts at zero.
        /// </summary>
        public const int AnalogOutputVoltageMinRange = 0;
        public const int AnalogOutputVoltageMaxRange = 10;

        /// <summary>
        /// The only range with a negative lower bound, so any code that reads these bounds must
        /// accept signed values.
        /// </summary>
        public const int TemperatureMinRange = -25;
        public const int TemperatureMaxRange = 150;

        /// <summary>
        /// Flow speed spans 0 to 4. At the 0.01 signal factor, the maximum corresponds to a raw
        /// value of 400.
        /// </summary>
        public const int FlowSpeedMinRange = 0;
        public const int FlowSpeedMaxRange = 4;

        /// <summary>
        /// Filter bounds, 0 to 10 inclusive as plain integers.
        /// </summary>
        public const int FilterMinRange = 0;
        public const int FilterMaxRange = 10;

        public const int FlowVolumeMinRange = 0;
        /// <summary>
        /// The digit separator only groups digits; the value is 100000.
        /// </summary>
        public const int FlowVolumeMaxRange = 100_000;

        #endregion

        #region Constructor

        /// <summary>
        /// Protected because the class is abstract; every argument passes unchanged to
        /// DeviceModelBase.
        /// </summary>
        protected PF20xDeviceModelBase(
            ISensor sensor,
            IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory,
            IBuilderContainer builderContainer) : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        #endregion

        #region Base Methods

        /// <summary>
        /// The temperature unit both models share, by whose state the signals below pick their
        /// source, and the factor of the flow volume signal.
        /// </summary>
        protected override void AttachParameters()
        {
            // Every signal in AttachSignals passes this parameter to WithMultipleSources to choose
            // between its Celsius and Fahrenheit descriptions, so it must be attached for any
            // signal to resolve a source.
            this.AttachParameter<TemperatureUnitParameter>();
            // Named by type in WithFactorProvidingParameter on the flow volume signal, so removing
            // it here leaves that signal without its factor source.
            this.AttachParameter<CalculatedFlowVolumeFactorParameter>();
        }

        /// <summary>
        /// Every signal lists one description per temperature unit, keyed by Unit.Celsius and
        /// Unit.Fahrenheit. Both entries of a signal must use the same subindex, or switching
        /// units reads a different value. Flow speed and flow volume both read subindex 4. Speed is
        /// scaled by 0.01, so raw 250 shows as 2.5. Volume keeps factor 1.0 and takes its factor
        /// from CalculatedFlowVolumeFactorParameter. Temperature uses subindex 5. On the Celsius
        /// source, raw 235 becomes 235 × 0.1 = 23.5. On the Fahrenheit source, raw 235 becomes 235
        /// × 0.18 + 32 = 74.3, which equals 23.5 × 1.8 + 32.
        /// </summary>
        protected override void AttachSignals()
        {
            // Output 1
            this.AttachSignal<Output1Signal>()
                .WithMultipleSources(
                    this.GetParameter<ITemperatureUnitParameter>(),
                    new List<StateSignalDescription>
                    {
                        new(Unit.Celsius, "Output 1 state", $"{CelsiusPdiSignalBaseId}1"),
                        new(Unit.Fahrenheit, "Output 1 state", $"{FahrenheitPdiSignalBaseId}1"),
                    });

            // Output 2
            this.AttachSignal<Output2Signal>()
                .WithMultipleSources(
                    this.GetParameter<ITemperatureUnitParameter>(),
                    new List<StateSignalDescription>
                    {
                        new(Unit.Celsius, "Output 2 state", $"{CelsiusPdiSignalBaseId}2"),
                        new(Unit.Fahrenheit, "Output 2 state", $"{FahrenheitPdiSignalBaseId}2"),
                    });

            // Flow unstable bit
            this.AttachSignal<FlowUnstableSignal>()
                .WithMultipleSources(
                    this.GetParameter<ITemperatureUnitParameter>(),
                    new List<StateSignalDescription>
                    {
                        new(Unit.Celsius, "Flow unstable bit", $"{CelsiusPdiSignalBaseId}3"),
                        new(Unit.Fahrenheit, "Flow unstable bit", $"{FahrenheitPdiSignalBaseId}3"),
                    });

            // Flow speed
            this.AttachSignal<FlowSpeedSignal>()
                .WithMultipleSources(
                    this.GetParameter<ITemperatureUnitParameter>(),
                    new List<NumericSignalDescription>
                    {
                        new NumericSignalDescription(
                            requiredStateFlag: Unit.Celsius,
                            name: "Flow speed",
                            signalId: $"{CelsiusPdiSignalBaseId}4",
                            factor: HundredthScaleFactor),
                        new NumericSignalDescription(
                            requiredStateFlag: Unit.Fahrenheit,
                            name: "Flow speed",
                            signalId: $"{FahrenheitPdiSignalBaseId}4",
                            factor: HundredthScaleFactor),
                    });

            // Flowvolume
            this.AttachSignal<FlowVolumeSignal>()
                .WithFactorProvidingParameter<CalculatedFlowVolumeFactorParameter>()
                .WithMultipleSources(
                    this.GetParameter<ITemperatureUnitParameter>(),
                    new List<NumericSignalDescription>
                    {
                        new NumericSignalDescription(
                            requiredStateFlag: Unit.Celsius,
                            name: "Flow volume",
                            signalId: $"{CelsiusPdiSignalBaseId}4",
                            factor: 1.0),
                        new NumericSignalDescription(
                            requiredStateFlag: Unit.Fahrenheit,
                            name: "Flow volume",
                            signalId: $"{FahrenheitPdiSignalBaseId}4",
                            factor: 1.0),
                    });

            // Temperature
            this.AttachSignal<TemperatureSignal>()
                .WithMultipleSources(
                this.GetParameter<ITemperatureUnitParameter>(),
                    new List<NumericSignalDescription>
                    {
                        new NumericSignalDescription(
                            requiredStateFlag: Unit.Celsius,
                            name: "Temperature",
                            signalId: $"{CelsiusPdiSignalBaseId}5",
                            factor: 0.1f),
                        new NumericSignalDescription(
                            requiredStateFlag: Unit.Fahrenheit,
                            name: "Temperature",
                            signalId: $"{FahrenheitPdiSignalBaseId}5",
                            factor: 0.18f,
                            offset: 32),
                    });
        }

        /// <summary>
        /// Neither shown subclass overrides this method, so both models expose the factory reset
        /// command.
        /// </summary>
        protected override void AttachCommands()
        {
            // FactoryResetCommand is the only command attached to PF20x models.
            this.AttachCommand<FactoryResetCommand>();
        }

        /// <summary>
        /// Neither shown subclass overrides validation, so both models share this single validator.
        /// </summary>
        protected override void AttachValidators()
        {
            this.AttachValidator(new IoddValidator(1, 0, 0));
        }

        #endregion
    }
}
