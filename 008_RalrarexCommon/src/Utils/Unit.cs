using System.ComponentModel;

namespace Ralrarex.Common.Utils
{
    /// <summary>
    /// Members carry no explicit numbers, so each value is its position in the list. Inserting or
    /// reordering members shifts every later value, and anything stored or compared as an integer
    /// would then read as a different unit. Append new members at the end.
    /// </summary>
    public enum Unit
    {
        /// <summary>
        /// The physical-quantity attribute groups units by what they measure. The Description text
        /// is the symbol shown to the user.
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
        /// Steps is grouped under Distance even though it has no fixed length.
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
        /// This unit is a display format (minutes and seconds) rather than a single scale.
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
        /// Only the voltage and current units also carry a Title.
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

        [PhysicalQuantityAttributes.Resistance]
        [Description("Ω")]
        Ohm,

        [PhysicalQuantityAttributes.Temperature]
        [Description("°C")]
        Celsius,
        [PhysicalQuantityAttributes.Temperature]
        [Description("°F")]
        Fahrenheit,
        [PhysicalQuantityAttributes.Temperature]
        [Description("K")]
        Kelvin,

        [PhysicalQuantityAttributes.Pressure]
        [Description("Pa")]
        Pascal,
        [PhysicalQuantityAttributes.Pressure]
        [Description("Bar")]
        Bar,
        [PhysicalQuantityAttributes.Pressure]
        [Description("PSI")]
        Psi,

        [PhysicalQuantityAttributes.Weight]
        [Description("kg")]
        Kilogram,
        [PhysicalQuantityAttributes.Weight]
        [Description("t")]
        Ton,

        [PhysicalQuantityAttributes.Force]
        [Description("N")]
        Newton,
        [PhysicalQuantityAttributes.Force]
        [Description("MN")]
        Meganewton,
        [PhysicalQuantityAttributes.Force]
        [Description("kN")]
        Kilonewton,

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

        [PhysicalQuantityAttributes.Frequency]
        [Description("Hz")]
        Hertz,
        [PhysicalQuantityAttributes.Frequency]
        [Description("kHz")]
        KiloHertz,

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
        [PhysicalQuantityAttributes.Sensitivity]
        [Description("mV/V")]
        MilliVoltPerVolt,

        /// <summary>
        /// None has an empty symbol. Members from here down to Revolutions carry no
        /// physical-quantity attribute, so any grouping by quantity leaves them out.
        /// </summary>
        [Description("")]
        None,
        [Description("%")]
        Percentage,
        [Description("dB")]
        Decibel,
        [Description("ppth")]
        PartsPerThousand,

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

        [Description("l/s")]
        LiterPerSecond,
        /// <summary>
        /// From this point on, members were appended after the grouped blocks. Their quantity
        /// attribute is present on some and absent on others, so do not rely on the position in the
        /// list to infer the group.
        /// </summary>
        [PhysicalQuantityAttributes.Pressure]
        [Description("mbar")]
        Millibar,
        [Description("kPa")]
        Kilopascal,
        [Description("MPa")]
        Megapascal,
        [Description("kg/cm²")]
        DensityKgInCm2,
        [PhysicalQuantityAttributes.Pressure]
        [Description("mH₂O")]
        MeterOfWater,
        [PhysicalQuantityAttributes.Pressure]
        [Description("atm")]
        Atmosphere,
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
        /// <summary>
        /// FrequencyInHz has the same "Hz" symbol as Hertz, so mapping a symbol back to a unit
        /// cannot tell these two apart.
        /// </summary>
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
        /// Custom uses the same text for its Title and its symbol.
        /// </summary>
        [Title("Custom")]
        [Description("Custom")]
        Custom,
        /// <summary>
        /// The leading quote in this symbol stands for inches.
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
        /// The names the operation time group gives <see cref="Second"/>, <see cref="Minute"/> and
        /// <see cref="Hour"/>.
        /// </summary>
        [PhysicalQuantityAttributes.Time]
        [Description("s")]
        Seconds = Second,
        [PhysicalQuantityAttributes.Time]
        [Description("min")]
        Minutes = Minute,
        [PhysicalQuantityAttributes.Time]
        [Description("h")]
        Hours = Hour,

        /// <summary>
        /// The names the PF20x plugin gives <see cref="MeterPerSecond"/>, <see cref="Milliampere"/>,
        /// <see cref="Volt"/>, <see cref="CubicMetersPerHour"/>, <see cref="LitersPerMinute"/> and
        /// <see cref="VolumeInCubicMeter"/>.
        /// </summary>
        [PhysicalQuantityAttributes.Speed]
        [Description("m/s")]
        MetersPerSecond = MeterPerSecond,
        [PhysicalQuantityAttributes.Current]
        [Description("mA")]
        MilliAmperes = Milliampere,
        [PhysicalQuantityAttributes.Voltage]
        [Description("V")]
        Volts = Volt,
        [Description("m³/h")]
        MetersPerHour3600 = CubicMetersPerHour,
        [PhysicalQuantityAttributes.Speed]
        [Description("m/s")]
        Meter_per_Second = MeterPerSecond,
        [Description("l/min")]
        Liter_per_Minute = LitersPerMinute,
        [PhysicalQuantityAttributes.Current]
        [Description("mA")]
        Milliamps = Milliampere,
        [Description("m³")]
        CubicMeter = VolumeInCubicMeter,

        /// <summary>
        /// The names the PLPxx plugin gives <see cref="Foot"/> and <see cref="Milliampere"/>, and
        /// the starting unit of its measurement chart (no symbol, until the device's unit is read).
        /// </summary>
        [PhysicalQuantityAttributes.Distance]
        [Description("ft")]
        Feet = Foot,
        [PhysicalQuantityAttributes.Current]
        [Description("mA")]
        MA = Milliampere,
        [Description("")]
        ME = None,

        /// <summary>
        /// The name the ULxx plugin gives a value with no unit.
        /// </summary>
        [Description("")]
        Scalar = None,

        /// <summary>
        /// The names the optical sensor plugins give <see cref="None"/>.
        /// </summary>
        [Description("")]
        Unknown = None,
        [Description("")]
        NoUnit = None,
        [PhysicalQuantityAttributes.Distance]
        [Description("cm")]
        cm = Centimeter,
        [PhysicalQuantityAttributes.Pressure]
        [Description("mbar")]
        Milibar = Millibar,
        [Description("%")]
        AmplificationInPercent = Percentage,
        [PhysicalQuantityAttributes.Time]
        [Description("ms")]
        ms = Millisecond,

        /// <summary>
        /// Names the plugins give a quantity, not a unit: they print no symbol.
        /// </summary>
        [Description("")]
        LinkQuality = None,
        [Description("")]
        Displacement = None,
        [Description("")]
        IntensityGrayLevel = None,
        [Description("")]
        Quality = None,
        [Description("")]
        Power = None,
        [Description("")]
        Digits = None,
        [Description("")]
        Number = None,
        [Description("")]
        Point = None,
        [Description("")]
        Scaled = None,
        [Description("")]
        Time = None,
        [Description("")]
        Length = None,
        [Description("")]
        Distance = None,
        [Description("")]
        Metric = None,
        [Description("")]
        Em = None,
        /// <summary>
        /// More names the optical sensor plugins give the units above.
        /// </summary>
        [PhysicalQuantityAttributes.Distance]
        [Description("mm")]
        Mm = Millimeter,
        [PhysicalQuantityAttributes.Distance]
        [Description("mm")]
        MM = Millimeter,
        [PhysicalQuantityAttributes.Distance]
        [Description("mm")]
        Millimetre = Millimeter,
        [PhysicalQuantityAttributes.Distance]
        [Description("mm")]
        MilliMetre = Millimeter,
        [PhysicalQuantityAttributes.Distance]
        [Description("mm")]
        MilliMeter = Millimeter,
        [PhysicalQuantityAttributes.Distance]
        [Description("mm")]
        DistanceMillimeter = Millimeter,
        [PhysicalQuantityAttributes.Distance]
        [Description("cm")]
        Cm = Centimeter,
        [PhysicalQuantityAttributes.Time]
        [Description("s")]
        S = Second,
        [Description("%")]
        ReflexibilityPercentage = Percentage,

        /// <summary>
        /// Units no other member stands for, after the last member above.
        /// </summary>
        [Description("ppm")]
        Ppm = NotDefinedByUnitCode26 + 1,
        [Description("px")]
        Pixel = NotDefinedByUnitCode26 + 2,

        /// <summary>
        /// The names the analog module and conductivity plugins give <see cref="Volt"/>,
        /// <see cref="Milliampere"/>, <see cref="Celsius"/> and <see cref="Fahrenheit"/>.
        /// </summary>
        [PhysicalQuantityAttributes.Voltage]
        [Title("Voltage")]
        [Description("V")]
        V = Volt,
        [PhysicalQuantityAttributes.Current]
        [Title("Current")]
        [Description("mA")]
        mA = Milliampere,
        [PhysicalQuantityAttributes.Current]
        [Title("Current")]
        [Description("mA")]
        MilliAmpere = Milliampere,
        [PhysicalQuantityAttributes.Temperature]
        [Description("°C")]
        DegreeCelsius = Celsius,
        [PhysicalQuantityAttributes.Temperature]
        [Description("°F")]
        DegreeFahrenheit = Fahrenheit,
        /// <summary>
        /// The names plugin 056 gives <see cref="Percentage"/>, <see cref="None"/>,
        /// <see cref="Millisecond"/> and <see cref="Decibel"/>.
        /// </summary>
        [Description("%")]
        Percent = Percentage,
        [Description("")]
        NoUnits = None,
        [PhysicalQuantityAttributes.Time]
        [Description("ms")]
        Milliseconds = Millisecond,
        [Description("dB")]
        dB = Decibel,
        /// <summary>
        /// The names the Flex sensor plugins (PP20x, DFON, PTxx, Flex pressure and temperature) give
        /// <see cref="Bar"/>, <see cref="Kilopascal"/>, <see cref="None"/> and <see cref="Celsius"/>.
        /// </summary>
        [PhysicalQuantityAttributes.Temperature]
        [Description("°C")]
        DegreesC = Celsius,
        [PhysicalQuantityAttributes.Temperature]
        [Description("°F")]
        DegreesF = Fahrenheit,

        /// The names the conductivity plugin gives existing units: µS/cm, the percentage (by mass
        /// for its concentrations), no unit (a ratio, a user-defined unit), the microampere, the
        /// milliampere, the second and the temperatures.
        [PhysicalQuantityAttributes.Conductivity]
        [Description("µS/cm")]
        AS = MicroSiemensPerCentimeter,
        [PhysicalQuantityAttributes.Conductivity]
        [Description("µS/cm")]
        MICROSIEMENS_PER_CENTIMETER = MicroSiemensPerCentimeter,
        [PhysicalQuantityAttributes.Conductivity]
        [Description("µS/cm")]
        MicroSiemenPerCm = MicroSiemensPerCentimeter,
        [PhysicalQuantityAttributes.Conductivity]
        [Description("µS/cm")]
        MicroSiemensPerCm = MicroSiemensPerCentimeter,
        [PhysicalQuantityAttributes.Conductivity]
        [Description("µS/cm")]
        Microsiemens = MicroSiemensPerCentimeter,
        [Description("%")]
        PercentByMass = Percentage,
        [Description("%")]
        S_PER_M__SUP_m__SUP = Percentage,
        One = None,
        Unitless = None,
        UserDefined = None,
        [PhysicalQuantityAttributes.Current]
        [Title("Current")]
        [Description("μA")]
        MicroAmpere = Microampere,
        [PhysicalQuantityAttributes.Current]
        [Title("Current")]
        [Description("μA")]
        uAmpere = Microampere,
        [PhysicalQuantityAttributes.Current]
        [Title("Current")]
        [Description("mA")]
        MILLIAMPERE = Milliampere,
        [PhysicalQuantityAttributes.Time]
        [Description("s")]
        SECOND = Second,
        [PhysicalQuantityAttributes.Temperature]
        [Description("°C")]
        C = Celsius,
        [PhysicalQuantityAttributes.Temperature]
        [Description("°C")]
        celsius = Celsius,
        [PhysicalQuantityAttributes.Temperature]
        [Description("°F")]
        fahrenheit = Fahrenheit,
        /// <summary>
        /// The name the GCAxx plugin gives millimetres.
        /// </summary>
        [PhysicalQuantityAttributes.Distance]
        [Description("mm")]
        mm = Millimeter,
        /// <summary>
        /// The names the Flex sensor plugins (PP20x, DFON, PTxx, Flex pressure and temperature) give
        /// <see cref="Bar"/>, <see cref="Kilopascal"/>, <see cref="None"/> and <see cref="Celsius"/>.
        /// </summary>
        [PhysicalQuantityAttributes.Pressure]
        [Description("bar")]
        bar = Bar,
        [PhysicalQuantityAttributes.Pressure]
        [Description("kPa")]
        Kpa = Kilopascal,
        [Description("")]
        BlankString = None,
        [Description("")]
        Unspecified = None,
        /// <summary>
        /// The names plugin 039 gives existing units (the SDL profile's unit names with their
        /// decimal places among them).
        /// </summary>
        [PhysicalQuantityAttributes.Time]
        [Description("h")]
        hours = Hour,
        [PhysicalQuantityAttributes.Time]
        [Description("µs")]
        MicroSecond = Microsecond,
        [PhysicalQuantityAttributes.Temperature]
        [Description("°C")]
        oC = Celsius,
        [PhysicalQuantityAttributes.Speed]
        [Description("ppr")]
        ppr = PulsesPerRevolution,
        [Description("°")]
        DEG = Degree,
        [Description("°")]
        Deg = Degree,
        [Description("°")]
        deg = Degree,
        [Description("°")]
        degDp3 = Degree,
        [Description("°")]
        AngularDegree = Degree,
        [Description("rad")]
        Rad = Radian,
        [Description("rad")]
        rad = Radian,
        [Description("rad")]
        radDp6 = Radian,
        [Description("rev")]
        Revolution = Revolutions,
        [Description("rev")]
        rev = Revolutions,
        [Description("'")]
        degMinDp3 = ArcMinute,
        [PhysicalQuantityAttributes.Distance]
        [Description("mm")]
        mmDp3 = Millimeter,
        [PhysicalQuantityAttributes.Distance]
        [Description("in")]
        inchDp6 = Inch,
        [PhysicalQuantityAttributes.Distance]
        [Description("cm")]
        Centimetres = Centimeter,
        [PhysicalQuantityAttributes.Distance]
        [Description("in")]
        Inches = Inch,
        [PhysicalQuantityAttributes.Speed]
        [Description("rpm")]
        RPM = RoundsPerMin,
        [PhysicalQuantityAttributes.Speed]
        [Description("rpm")]
        Rpm = RoundsPerMin,
        [PhysicalQuantityAttributes.Speed]
        [Description("rpm")]
        rpm = RoundsPerMin,
        [PhysicalQuantityAttributes.Speed]
        [Description("rpm")]
        rpmDp3 = RoundsPerMin,
        [PhysicalQuantityAttributes.Speed]
        [Description("rpm")]
        Rev_or_Min = RoundsPerMin,
        [PhysicalQuantityAttributes.Speed]
        [Description("rpm")]
        RotationsPerMinute = RoundsPerMin,
        [PhysicalQuantityAttributes.Speed]
        [Description("°/s")]
        DEG_S = DegreePerSecond,
        [PhysicalQuantityAttributes.Speed]
        [Description("°/s")]
        Deg_or_Sec = DegreePerSecond,
        [PhysicalQuantityAttributes.Speed]
        [Description("°/s")]
        deg_per_sec = DegreePerSecond,
        [PhysicalQuantityAttributes.Speed]
        [Description("°/s")]
        degsDp3 = DegreePerSecond,
        [PhysicalQuantityAttributes.Speed]
        [Description("rad/s")]
        RAD_S = RadianPerSecond,
        [PhysicalQuantityAttributes.Speed]
        [Description("rad/s")]
        Rad_or_Sec = RadianPerSecond,
        [PhysicalQuantityAttributes.Speed]
        [Description("rad/s")]
        rad_per_sec = RadianPerSecond,
        [PhysicalQuantityAttributes.Speed]
        [Description("rad/s")]
        radsDp6 = RadianPerSecond,
        [PhysicalQuantityAttributes.Speed]
        [Description("mm/s")]
        MM_S = MillimeterPerSecond,
        [PhysicalQuantityAttributes.Speed]
        [Description("mm/s")]
        Millimeter_or_Sec = MillimeterPerSecond,
        [PhysicalQuantityAttributes.Speed]
        [Description("mm/s")]
        mmsDp3 = MillimeterPerSecond,
        [PhysicalQuantityAttributes.Speed]
        [Description("inch/s")]
        INCH_S = InchPerSecond,
        [PhysicalQuantityAttributes.Speed]
        [Description("inch/s")]
        Inch_or_Sec = InchPerSecond,
        [PhysicalQuantityAttributes.Speed]
        [Description("inch/s")]
        inchsDp6 = InchPerSecond,
        [Description("%")]
        DecimalPercent = Percentage,
        [Description("")]
        Generic = None,

        /// <summary>
        /// The names the Flex sensor plugins give existing units.
        /// </summary>
        [PhysicalQuantityAttributes.Distance]
        [Description("cm")]
        Centimetre = Centimeter,
        [PhysicalQuantityAttributes.Distance]
        [Description("µm")]
        Micrometre = Micrometer,
        [Description("mV")]
        MilliVolt = Millivolt,
        [PhysicalQuantityAttributes.Conductivity]
        [Description("µS/cm")]
        MicroSiemensPerCentimetre = MicroSiemensPerCentimeter,
        [PhysicalQuantityAttributes.Temperature]
        [Description("°C")]
        degC = Celsius,
        [PhysicalQuantityAttributes.Current]
        [Title("Current")]
        [Description("mA")]
        Current = Milliampere,
        /// <summary>
        /// A unit the user names (a display's custom unit text).
        /// </summary>
        String = Custom,
        [PhysicalQuantityAttributes.Strain]
        [Description("µm/m")]
        MicroMeterPerMeter = MicrometerPerMeter,
        [PhysicalQuantityAttributes.Voltage]
        [Title("Voltage")]
        [Description("V")]
        V_ = Volt,
        [Description("%")]
        PERCENT = Percentage,
        [Description("")]
        NONE = None,
        [Description("")]
        Undefined = None,
        [Description("")]
        Similarity = None,
        [Description("")]
        SensorSignal = None,
        /// <summary>
        /// The names the EAMxxx plugin gives the speeds of its charts, no unit, °C and hours.
        /// </summary>
        [PhysicalQuantityAttributes.Speed]
        [Description("rps")]
        turnsPerSecond = RevolutionsPerSecond,
        [PhysicalQuantityAttributes.Speed]
        [Description("steps/s")]
        stepsPerSecond = StepsPerSec,
        [Description("")]
        none = None,
        [PhysicalQuantityAttributes.Temperature]
        [Description("°C")]
        DegreesCelsius = Celsius,
        [PhysicalQuantityAttributes.Time]
        [Description("h")]
        h = Hour,
    }
}
