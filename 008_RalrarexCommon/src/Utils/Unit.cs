/*
 * Lists measurement units for display and selection: each member's Description attribute holds its
 * symbol text, and most also carry a physical-quantity marker attribute that groups it with
 * related units such as distance, time or pressure. No member has an explicit value, so each
 * number follows declaration order from 0 upward. Symbols are not unique across members, so a
 * symbol alone may not identify one unit, and some units of a quantity carry no marker at all.
 */
using System.ComponentModel;

namespace Ralrarex.Common.Utils
{
    public enum Unit
    {
        /// <summary>
        /// Kilometer is 0 and Meter is 1. Inserting or moving a member shifts the number of every
        /// member after it, so anything that stores the number rather than the name would then read
        /// a different unit.
        /// </summary>
        [PhysicalQuantityAttributes.Distance]
        [Description("km")]
        Kilometer,
        [PhysicalQuantityAttributes.Distance]
        [Description("m")]
        Meter,
        [PhysicalQuantityAttributes.Distance]
        [Description("dm")]
        Decimetre,
        [PhysicalQuantityAttributes.Distance]
        [Description("cm")]
        Centimeter,
        [PhysicalQuantityAttributes.Distance]
        [Description("mm")]
        Millimeter,
        [PhysicalQuantityAttributes.Distance]
        [Description("µm")]
        Micrometer,
        [PhysicalQuantityAttributes.Distance]
        [Description("nm")]
        Nanometer,
        [PhysicalQuantityAttributes.Distance]
        [Description("in")]
        Inch,
        [PhysicalQuantityAttributes.Distance]
        [Description("ft")]
        Foot,
        /// <summary>
        /// Steps carries the distance marker, while its rate, StepsPerSec, carries the speed
        /// marker.
        /// </summary>
        [PhysicalQuantityAttributes.Distance]
        [Description("steps")]
        Steps,

        [PhysicalQuantityAttributes.Time]
        [Description("h")]
        Hour,
        [PhysicalQuantityAttributes.Time]
        [Description("min")]
        Minute,
        /// <summary>
        /// The symbol here is a minutes-and-seconds display pattern rather than a single unit
        /// symbol.
        /// </summary>
        [PhysicalQuantityAttributes.Time]
        [Description("mm:ss")]
        MinuteAndSecond,
        [PhysicalQuantityAttributes.Time]
        [Description("s")]
        Second,
        [PhysicalQuantityAttributes.Time]
        [Description("ms")]
        Millisecond,
        [PhysicalQuantityAttributes.Time]
        [Description("µs")]
        Microsecond,
        [PhysicalQuantityAttributes.Time]
        [Description("ns")]
        Nanosecond,

        /// <summary>
        /// Only Volt, the three current units and Custom carry a Title attribute besides their
        /// symbol, and the three current units share one title text.
        /// </summary>
        [PhysicalQuantityAttributes.Voltage]
        [Title("Voltage")]
        [Description("V")]
        Volt,

        [PhysicalQuantityAttributes.Current]
        [Title("Current")]
        [Description("A")]
        Ampere,
        [PhysicalQuantityAttributes.Current]
        [Title("Current")]
        [Description("mA")]
        Milliampere,
        [PhysicalQuantityAttributes.Current]
        [Title("Current")]
        [Description("μA")]
        Microampere,

        /// <summary>
        /// Ohm and OhmPoti share the resistance marker, and their symbols differ only by the added
        /// "(pot)".
        /// </summary>
        [PhysicalQuantityAttributes.Resistance]
        [Description("Ω")]
        Ohm,

        /// <summary>
        /// The °F symbol also appears on TemperatureStepDifferenceFahrenheit, which carries no
        /// temperature marker, so of their attributes only the marker differs.
        /// </summary>
        [PhysicalQuantityAttributes.Temperature]
        [Description("°C")]
        Celsius,
        [PhysicalQuantityAttributes.Temperature]
        [Description("°F")]
        Fahrenheit,
        [PhysicalQuantityAttributes.Temperature]
        [Description("K")]
        Kelvin,

        /// <summary>
        /// More pressure units follow further down. Millibar, MeterOfWater, Atmosphere, the two
        /// mercury units and the Flex group carry the pressure marker, while Kilopascal,
        /// Megapascal, the water-column units and the two inch units have none.
        /// </summary>
        [PhysicalQuantityAttributes.Pressure]
        [Description("Pa")]
        Pascal,
        [PhysicalQuantityAttributes.Pressure]
        [Description("Bar")]
        Bar,
        [PhysicalQuantityAttributes.Pressure]
        [Description("PSI")]
        Psi,

        /// <summary>
        /// The kg symbol also sits on Kilogramm, and t sits on Tonne, both with the same weight
        /// marker, so symbol and marker together still match two members each.
        /// </summary>
        [PhysicalQuantityAttributes.Weight]
        [Description("kg")]
        Kilogram,
        [PhysicalQuantityAttributes.Weight]
        [Description("t")]
        Ton,

        /// <summary>
        /// Newton, Meganewton and Kilonewton are the only force-marked members.
        /// </summary>
        [PhysicalQuantityAttributes.Force]
        [Description("N")]
        Newton,
        [PhysicalQuantityAttributes.Force]
        [Description("MN")]
        Meganewton,
        [PhysicalQuantityAttributes.Force]
        [Description("kN")]
        Kilonewton,

        /// <summary>
        /// Besides linear speeds, the speed marker covers rpm, °/s, rad/s and the two
        /// per-revolution counts. Further down it also covers KilometersPerHour,
        /// RevolutionsPerSecond, MetresPerMinute and FeetPerMinute.
        /// </summary>
        [PhysicalQuantityAttributes.Speed]
        [Description("m/s")]
        MeterPerSecond,
        [PhysicalQuantityAttributes.Speed]
        [Description("mm/s")]
        MillimeterPerSecond,
        [PhysicalQuantityAttributes.Speed]
        [Description("steps/s")]
        StepsPerSec,
        [PhysicalQuantityAttributes.Speed]
        [Description("rpm")]
        RoundsPerMin,
        [PhysicalQuantityAttributes.Speed]
        [Description("°/s")]
        DegreePerSecond,
        [PhysicalQuantityAttributes.Speed]
        [Description("p/r")]
        PeriodsPerRevolution,
        [PhysicalQuantityAttributes.Speed]
        [Description("ppr")]
        PulsesPerRevolution,
        [PhysicalQuantityAttributes.Speed]
        [Description("inch/s")]
        InchPerSecond,
        [PhysicalQuantityAttributes.Speed]
        [Description("rad/s")]
        RadianPerSecond,

        /// <summary>
        /// Hz is also the symbol of FrequencyInHz, which carries the same frequency marker, so
        /// nothing in the attributes tells the two apart.
        /// </summary>
        [PhysicalQuantityAttributes.Frequency]
        [Description("Hz")]
        Hertz,
        [PhysicalQuantityAttributes.Frequency]
        [Description("kHz")]
        KiloHertz,

        /// <summary>
        /// Only these three carry the conductivity marker; Siemens and the other conductance units
        /// declared later have none.
        /// </summary>
        [PhysicalQuantityAttributes.Conductivity]
        [Description("mS")]
        MilliSiemens,
        [PhysicalQuantityAttributes.Conductivity]
        [Description("mS/cm")]
        MilliSiemensPerCentimeter,
        [PhysicalQuantityAttributes.Conductivity]
        [Description("µS/cm")]
        MicroSiemensPerCentimeter,

        [PhysicalQuantityAttributes.Strain]
        [Description("µm/m")]
        MicrometerPerMeter,
        /// <summary>
        /// The sensitivity marker is shared with Millivolt further down.
        /// </summary>
        [PhysicalQuantityAttributes.Sensitivity]
        [Description("mV/V")]
        MilliVoltPerVolt,

        /// <summary>
        /// None is not the enum's default: default(Unit) and an unset field give Kilometer, value
        /// 0. Its empty symbol is shared with NotDefinedByUnitCode26 and IndividualValue.
        /// </summary>
        [Description("")]
        None,
        /// <summary>
        /// Percentage and VoltagePercent share the % symbol, and neither carries a quantity marker.
        /// </summary>
        [Description("%")]
        Percentage,
        [Description("dB")]
        Decibel,
        [Description("ppth")]
        PartsPerThousand,

        /// <summary>
        /// Degree has no marker, while DegreePerSecond is speed-marked. ArcMinute, whose symbol is
        /// a single apostrophe, has no marker either.
        /// </summary>
        [Description("°")]
        Degree,
        [Description("rad")]
        Radian,
        [Description("rev")]
        Revolutions,
        [Description("pulses")]
        Pulses,
        [Description("inch/rev")]
        InchPerRevolution,

        /// <summary>
        /// From here on, members of one quantity are no longer grouped together, and the marker is
        /// set on only some of them, so check each member rather than its neighbours.
        /// </summary>
        [Description("l/s")]
        LiterPerSecond,
        [PhysicalQuantityAttributes.Pressure]
        [Description("mbar")]
        Millibar,
        [Description("kPa")]
        Kilopascal,
        [Description("MPa")]
        Megapascal,
        /// <summary>
        /// Its kg/cm² differs from kg_cm's kg/cm, which is pressure-marked, and from
        /// DensityKgInCm3's kg/cm³.
        /// </summary>
        [Description("kg/cm²")]
        DensityKgInCm2,
        [PhysicalQuantityAttributes.Pressure]
        [Description("mH₂O")]
        MeterOfWater,
        [PhysicalQuantityAttributes.Pressure]
        [Description("atm")]
        Atmosphere,
        /// <summary>
        /// The bare Hg symbol differs from InchOfMercury's, which begins with a quote character.
        /// </summary>
        [PhysicalQuantityAttributes.Pressure]
        [Description("Hg")]
        MercuryInHg,
        [PhysicalQuantityAttributes.Pressure]
        [Description("mmHg")]
        MercuryInMmHg,
        [Description("m³/h")]
        CubicMetersPerHour,
        [Description("l/h")]
        LitersPerHour,
        [Description("l/min")]
        LitersPerMinute,
        /// <summary>
        /// MassInTon's TON differs from the t of Ton and Tonne, and all three carry the weight
        /// marker.
        /// </summary>
        [PhysicalQuantityAttributes.Weight]
        [Description("TON")]
        MassInTon,
        [Description("l")]
        VolumeInLiter,
        [PhysicalQuantityAttributes.Time]
        [Description("m³")]
        VolumeInCubicMeter,
        [Description("mg/m³")]
        Mg_Per_M3,
        [PhysicalQuantityAttributes.Frequency]
        [Description("Hz")]
        FrequencyInHz,
        [PhysicalQuantityAttributes.Resistance]
        [Description("Ω (pot)")]
        OhmPoti,

        [Description("mmH₂O")]
        MillimetersOfWaterColumn,
        [Description("ftH₂O")]
        FeetOfWater,
        [Description("kg/cm³")]
        DensityKgInCm3,
        /// <summary>
        /// Custom's title and symbol are both the literal word Custom, so it shows as text rather
        /// than as a unit symbol.
        /// </summary>
        [Title("Custom")]
        [Description("Custom")]
        Custom,
        /// <summary>
        /// The backslash escapes the quote inside the C# literal, so the stored symbol is a
        /// double-quote followed by Hg; InchOfWater below follows the same pattern.
        /// </summary>
        [Description("\"Hg")]
        InchOfMercury,
        [Description("\"H₂O")]
        InchOfWater,

        [PhysicalQuantityAttributes.Sensitivity]
        [Description("mV")]
        Millivolt,

        /// <summary>
        /// Units of the older process value parameters; like MassInTon beside Ton, they share the
        /// symbols of Kilogram and Ton.
        /// </summary>
        [PhysicalQuantityAttributes.Weight]
        [Description("kg")]
        Kilogramm,
        [PhysicalQuantityAttributes.Weight]
        [Description("t")]
        Tonne,
        /// <summary>
        /// Gram is the only member with the g symbol.
        /// </summary>
        [PhysicalQuantityAttributes.Weight]
        [Description("g")]
        Gram,
        /// <summary>
        /// The unit the measurement groups give a value that a unit code does not define: shown
        /// with no symbol.
        /// </summary>
        [Description("")]
        NotDefinedByUnitCode26,
        /// <summary>
        /// Units the J1939 data items name: a percentage of a voltage and two accelerations.
        /// </summary>
        [Description("%")]
        VoltagePercent,
        [Description("m/s²")]
        MeterPerSquareSecond,
        [Description("mm/s²")]
        MilliMeterPerSquareSecond,
        /// <summary>
        /// Unlike the two accelerations above, KilometersPerHour carries the speed marker.
        /// </summary>
        [PhysicalQuantityAttributes.Speed]
        [Description("km/h")]
        KilometersPerHour,
        /// <summary>
        /// The unit of the conductivity plugin's switching thresholds in concentration mode.
        /// </summary>
        [Description("mg/kg")]
        MilligramPerKilogram,
        /// <summary>
        /// Units a display transmitter (DFON) shows for its loop's quantity: magnetic, electric,
        /// optical, chemical and solid-angle units and their rates.
        /// </summary>
        [Description("T")]
        Tesla,
        [Description("mT")]
        MilliTesla,
        [Description("sr")]
        Steradian,
        [Description("S")]
        Siemens,
        [Description("S/m")]
        SiemensPerMetre,
        [Description("S/m/s")]
        SiemensPerMetrePerSecond,
        [Description("µS/cm/s")]
        MicroSiemensPerCentimetrePerSecond,
        [Description("Ω/s")]
        OhmPerSecond,
        [Description("mΩ")]
        MilliOhm,
        [Description("mΩ/s")]
        MilliOhmPerSecond,
        [Description("A/m")]
        AmperePerMeter,
        [Description("A/m/s")]
        AmperePerMeterPerSecond,
        [Description("A/m²")]
        AmperePerSquareMetre,
        [Description("A/m²/s")]
        AmperePerSquareMetrePerSecond,
        [Description("lx")]
        Lux,
        [Description("mol")]
        Mole,
        /// <summary>
        /// Units the HOGxxx encoder plugin (039) shows: years of lifetime, revolutions per second,
        /// arc minutes of a position, rope speeds per minute.
        /// </summary>
        [PhysicalQuantityAttributes.Time]
        [Description("a")]
        Year,
        /// <summary>
        /// The rps here and RoundsPerMin's rpm are both speed-marked but are distinct members.
        /// </summary>
        [PhysicalQuantityAttributes.Speed]
        [Description("rps")]
        RevolutionsPerSecond,
        [Description("'")]
        ArcMinute,
        [PhysicalQuantityAttributes.Speed]
        [Description("m/min")]
        MetresPerMinute,
        [PhysicalQuantityAttributes.Speed]
        [Description("ft/min")]
        FeetPerMinute,
        /// <summary>
        /// The volumes and flows the pressure transmitter plugin's unit codes name.
        /// </summary>
        [Description("ft³")]
        CubicFeet,
        /// <summary>
        /// The oil and gas barrel rates differ only by the (gas) suffix in the symbol.
        /// </summary>
        [Description("bbl/d")]
        OilBarrelPerDay,
        [Description("bbl/d (gas)")]
        GasBarrelPerDay,
        [Description("bbl/min")]
        BarrelsPerMinute,
        [Description("gal/min")]
        GallonsPerMinute,
        [Description("US gal/min")]
        UsGallonsPerMinute,
        /// <summary>
        /// The pressure units the Flex pressure transmitter (PFMH) names that have no conversion
        /// factor to bar in the plugin.
        /// </summary>
        [PhysicalQuantityAttributes.Pressure]
        [Description("kgf/m²")]
        kgf_m2,
        [PhysicalQuantityAttributes.Pressure]
        [Description("cmH₂O (70 °F)")]
        cmH2O70,
        /// <summary>
        /// cmH2O70 and cmH20_70 are two members with different symbols, both pressure-marked.
        /// Removing either would renumber every member after it.
        /// </summary>
        [PhysicalQuantityAttributes.Pressure]
        [Description("cmH₂O 70")]
        cmH20_70,
        [PhysicalQuantityAttributes.Pressure]
        [Description("mlH₂O")]
        mlH2O,
        [PhysicalQuantityAttributes.Pressure]
        [Description("pH₂O")]
        pH2O,
        [PhysicalQuantityAttributes.Pressure]
        [Description("inmlc")]
        inmlc,
        [PhysicalQuantityAttributes.Pressure]
        [Description("kg/cm")]
        kg_cm,
        [PhysicalQuantityAttributes.Pressure]
        [Description("t/m²")]
        t_m2,
        /// <summary>
        /// The units the Flex temperature transmitters name: thermocouple voltages in microvolts and
        /// a temperature step in Fahrenheit degrees.
        /// </summary>
        [Description("µV")]
        Microvolt,
        [Description("°F")]
        TemperatureStepDifferenceFahrenheit,
        /// <summary>
        /// The capacitance the CleverLevel switches on, and the unitless value of its trigger level.
        /// </summary>
        [Description("pF")]
        Picofarad,
        [Description("")]
        IndividualValue,

        [Description("ppm")]
        Ppm,
        [Description("px")]
        Pixel,
        /// <summary>
        /// Dbm is the last member and so has the highest value, and its dBm differs from Decibel's
        /// dB. Adding units after it leaves every existing number unchanged.
        /// </summary>
        [Description("dBm")]
        Dbm,
    }
}
