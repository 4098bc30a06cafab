/*
 * Configures a sensor's analog output on the device model. It adds two output-level parameters in
 * volts or milliamperes, two distance process-value parameters and two teach commands. The
 * voltage-or-current flag given to the constructor sets the type label, the unit and the parameter
 * titles. The distance range and scaling factor come from the supplied DistanceAddition, and
 * AttachParameters uses them as the factor and limits of the process-value parameters.
 * AttachCommands links each teach command to the process-value parameter for the matching end of
 * the range.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.AnalogOutput;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Maximum;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Minimum;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions.Interfaces;
using System.Diagnostics.CodeAnalysis;

namespace Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions
{
    public class AnalogOutputAddition : DeviceModelAdditionBase, IAnalogOutputAddition, IDeviceModelAddition
    {
        /// <summary>
        /// Factor passed to both output-level parameters; the distance parameters use
        /// DistanceScalingFactor instead.
        /// </summary>
        const double AnalogOutputScaleFactor = 0.1;

        [NotNull]
        readonly DistanceAddition _distanceAddition;
        readonly bool _isVoltageType;

        public AnalogOutputAddition(
            [NotNull] DistanceAddition distanceAddition,
            bool isVoltageType)
        {
            _distanceAddition = distanceAddition;
            _isVoltageType = isVoltageType;

            // One flag picks both label and unit: true gives "Voltage" with Volt, false gives
            // "Current" with Milliampere.
            AnalogOutputType = _isVoltageType ? "Voltage" : "Current";
            AnalogOutputUnit = _isVoltageType ? Unit.Volt : Unit.Milliampere;
        }

        public string AnalogOutputType { get; }
        public Unit AnalogOutputUnit { get; }
        /// <summary>
        /// These forward to the distance addition on every read instead of storing their own
        /// values.
        /// </summary>
        public double? DistanceMinRange => _distanceAddition.DistanceMinRange;
        public double? DistanceMaxRange => _distanceAddition.DistanceMaxRange;
        public double DistanceScalingFactor => _distanceAddition.DistanceScalingFactor;

        public override void AttachParameters()
        {
            AttachParameter<AnalogOutputMinValueLongParameter>()
                .WithFactor(AnalogOutputScaleFactor)
                .WithNumberFormat(NumberFormat.General)
                .WithTitle(_isVoltageType ? "Min. voltage" : "Min. current")
                .WithUnit(AnalogOutputUnit);

            AttachParameter<AnalogOutputMaxValueLongParameter>()
                .WithFactor(AnalogOutputScaleFactor)
                .WithNumberFormat(NumberFormat.General)
                .WithTitle(_isVoltageType ? "Max. voltage" : "Max. current")
                .WithUnit(AnalogOutputUnit);

            // Held in locals so range limits can be added once both are built; these use the
            // distance scaling factor and no unit.
            var proccessValueMin = AttachParameter<AnalogOutputMinProcessValueParameter>()
                .WithTitle("Min. distance")
                .WithFactor(DistanceScalingFactor)
                .WithNumberFormat(NumberFormat.General)
                .WithUnit(Unit.None);

            var proccessValueMax = AttachParameter<AnalogOutputMaxProcessValueParameter>()
                .WithTitle("Max. distance")
                .WithFactor(DistanceScalingFactor)
                .WithNumberFormat(NumberFormat.General)
                .WithUnit(Unit.None);

            // Both distance parameters get the same bounds, and a null end of the range leaves
            // that side unlimited. For example, a min of 30 with no max sets only a lower limit of
            // 30 on each.
            if (DistanceMinRange.HasValue)
            {
                proccessValueMax.WithMinLimit(DistanceMinRange.Value);
                proccessValueMin.WithMinLimit(DistanceMinRange.Value);
            }

            if (DistanceMaxRange.HasValue)
            {
                proccessValueMax.WithMaxLimit(DistanceMaxRange.Value);
                proccessValueMin.WithMaxLimit(DistanceMaxRange.Value);
            }
        }

        public override void AttachCommands()
        {
            // Each teach command depends on the process-value parameter for its own end of the
            // range, min with min and max with max.
            DeviceModel.AttachCommand<TeachAnalogOutputMinDistanceCommand>()
                .WithDependentParameter<AnalogOutputMinProcessValueParameter>();

            DeviceModel.AttachCommand<TeachAnalogOutputMaxDistanceCommand>()
                .WithDependentParameter<AnalogOutputMaxProcessValueParameter>();
        }
    }
}
