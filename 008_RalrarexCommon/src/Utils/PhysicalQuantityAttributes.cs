using System;

namespace Ralrarex.Common.Utils
{
    /// <summary>
    /// Marks a <see cref="Unit"/> with the physical quantity it measures; the quantity's name is
    /// read through <see cref="EnumUtils.GetPhysicalQuantity"/>.
    /// </summary>
    public static class PhysicalQuantityAttributes
    {
        [AttributeUsage(AttributeTargets.Field)]
        public abstract class PhysicalQuantityAttribute : Attribute
        {
            protected PhysicalQuantityAttribute(string name)
            {
                Name = name;
            }

            public string Name { get; }
        }

        public sealed class ConductivityAttribute : PhysicalQuantityAttribute
        {
            public ConductivityAttribute() : base("Conductivity") { }
        }

        public sealed class CurrentAttribute : PhysicalQuantityAttribute
        {
            public CurrentAttribute() : base("Current") { }
        }

        public sealed class DistanceAttribute : PhysicalQuantityAttribute
        {
            public DistanceAttribute() : base("Distance") { }
        }

        public sealed class ForceAttribute : PhysicalQuantityAttribute
        {
            public ForceAttribute() : base("Force") { }
        }

        public sealed class FrequencyAttribute : PhysicalQuantityAttribute
        {
            public FrequencyAttribute() : base("Frequency") { }
        }

        public sealed class PressureAttribute : PhysicalQuantityAttribute
        {
            public PressureAttribute() : base("Pressure") { }
        }

        public sealed class ResistanceAttribute : PhysicalQuantityAttribute
        {
            public ResistanceAttribute() : base("Resistance") { }
        }

        public sealed class SensitivityAttribute : PhysicalQuantityAttribute
        {
            public SensitivityAttribute() : base("Sensitivity") { }
        }

        public sealed class SpeedAttribute : PhysicalQuantityAttribute
        {
            public SpeedAttribute() : base("Speed") { }
        }

        public sealed class StrainAttribute : PhysicalQuantityAttribute
        {
            public StrainAttribute() : base("Strain") { }
        }

        public sealed class TemperatureAttribute : PhysicalQuantityAttribute
        {
            public TemperatureAttribute() : base("Temperature") { }
        }

        public sealed class TimeAttribute : PhysicalQuantityAttribute
        {
            public TimeAttribute() : base("Time") { }
        }

        public sealed class VoltageAttribute : PhysicalQuantityAttribute
        {
            public VoltageAttribute() : base("Voltage") { }
        }

        public sealed class WeightAttribute : PhysicalQuantityAttribute
        {
            public WeightAttribute() : base("Weight") { }
        }
    }
}
