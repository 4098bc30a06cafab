/*
 * Adds UF300 analog output scaling to the device model for a voltage or current output chosen in
 * the constructor. AttachParameters first fixes the output type and unit exposed through
 * IAnalogOutputAddition, then attaches min and max distance parameters in millimetres and min and
 * max output value parameters whose title and unit follow the chosen output. AttachCommands adds
 * teach commands for min and max distance, each linked to its distance parameter. The type and
 * unit properties are only meaningful after AttachParameters has run, and the range properties
 * need the min process value parameter to be attached.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.AnalogOutput;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Maximum;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Minimum;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions.Interfaces;

namespace Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions.UF300Additions
{
    public class UF300AnalogOutputAddition : DeviceModelAdditionBase, IAnalogOutputAddition
    {
        private readonly OutputUnit _unit;

        public UF300AnalogOutputAddition(OutputUnit unit)
        {
            _unit = unit;
        }

        public enum OutputUnit
        {
            Voltage,
            Current
        }

        /// <summary>
        /// Set only inside AttachParameters, to the enum name "Voltage" or "Current"; until then it
        /// is null.
        /// </summary>
        public string AnalogOutputType { get; private set; }

        /// <summary>
        /// Volt for Voltage and Milliampere for Current, also assigned only in AttachParameters.
        /// </summary>
        public Unit AnalogOutputUnit { get; private set; }

        /// <summary>
        /// Both range properties look the parameter up in DeviceModel on every read, so they return
        /// its limiter as it is at that moment.
        /// </summary>
        public double? DistanceMinRange => DeviceModel.GetParameter<AnalogOutputMinProcessValueParameter>().Limiter.Min;

        public double? DistanceMaxRange => DeviceModel.GetParameter<AnalogOutputMinProcessValueParameter>().Limiter.Max;

        /// <summary>
        /// Same 0.001 factor as the two distance parameters attached below.
        /// </summary>
        public double DistanceScalingFactor => 0.001;

        public override void AttachParameters()
        {
            AnalogOutputUnit = _unit == OutputUnit.Voltage ? Unit.Volt : Unit.Milliampere;
            AnalogOutputType = _unit.ToString();

            // Min and max distance share the variable id V_PV_2PointScaler and the same factor,
            // integer format and millimetre unit; they differ only in title.
            AttachParameter<AnalogOutputMinProcessValueParameter>()
                .WithTitle("Min. distance")
                .WithVariableId("V_PV_2PointScaler")
                .WithFactor(0.001)
                .WithNumberFormat(NumberFormat.Integer)
                .WithUnit(Unit.Millimeter);

            // The 0.1 factor and integer format are the same for both output kinds; only title and
            // unit switch on _unit, e.g. Current gives "Min. current" in milliamperes.
            AttachParameter<AnalogOutputMinValueLongParameter>()
                .WithNumberFormat(NumberFormat.Integer)
                .WithFactor(0.1)
                .WithTitle(_unit == OutputUnit.Voltage ? "Min. voltage" : "Min. current")
                .WithUnit(_unit == OutputUnit.Voltage ? Unit.Volt : Unit.Milliampere);

            AttachParameter<AnalogOutputMaxProcessValueParameter>()
                .WithTitle("Max. distance")
                .WithVariableId("V_PV_2PointScaler")
                .WithFactor(0.001)
                .WithNumberFormat(NumberFormat.Integer)
                .WithUnit(Unit.Millimeter);

            AttachParameter<AnalogOutputMaxValueLongParameter>()
                .WithNumberFormat(NumberFormat.Integer)
                .WithFactor(0.1)
                .WithTitle(_unit == OutputUnit.Voltage ? "Max. voltage" : "Max. current")
                .WithUnit(_unit == OutputUnit.Voltage ? Unit.Volt : Unit.Milliampere);
        }

        public override void AttachCommands()
        {
            DeviceModel.AttachCommand<TeachAnalogOutputMinDistanceCommand>()
                .WithDependentParameter<AnalogOutputMinProcessValueParameter>()
                .WithTitle("Teach min. distance");

            DeviceModel.AttachCommand<TeachAnalogOutputMaxDistanceCommand>()
                .WithDependentParameter<AnalogOutputMaxProcessValueParameter>()
                .WithTitle("Teach max. distance");
        }
    }
}
