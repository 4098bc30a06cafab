/*
 * Pressure connection types, each mapped through a Description attribute to a two-character code.
 * Values run consecutively from 0 to 62, with a last member at byte.MaxValue. Every code differs
 * from the others, but the codes are not sorted by value, so a code can only be found by reading
 * the attribute and never by arithmetic on the enum value.
 */
using System.ComponentModel;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters;

public enum PressureConnectionType
{
    /// <summary>
    /// The code keeps a leading zero, so it is text: parsing "02" to an integer and back would give
    /// "2".
    /// </summary>
    [Description("02")]
    State0 = 0,

    [Description("03")]
    State1 = 1,

    [Description("04")]
    State2 = 2,

    [Description("05")]
    State3 = 3,

    [Description("06")]
    State4 = 4,

    [Description("07")]
    State5 = 5,

    [Description("08")]
    State6 = 6,

    [Description("09")]
    State7 = 7,

    [Description("11")]
    State8 = 8,

    [Description("12")]
    State9 = 9,

    [Description("13")]
    State10 = 10,

    [Description("14")]
    State11 = 11,

    [Description("15")]
    State12 = 12,

    /// <summary>
    /// Here the codes leave ascending order: 91, 92, 93 and 96 come before 90, and the next member
    /// drops back to 22.
    /// </summary>
    [Description("91")]
    State13 = 13,

    [Description("92")]
    State14 = 14,

    [Description("93")]
    State15 = 15,

    [Description("96")]
    State16 = 16,

    [Description("90")]
    State17 = 17,

    [Description("22")]
    State18 = 18,

    [Description("23")]
    State19 = 19,

    [Description("24")]
    State20 = 20,

    [Description("25")]
    State21 = 21,

    [Description("26")]
    State22 = 22,

    [Description("27")]
    State23 = 23,

    [Description("29")]
    State24 = 24,

    [Description("40")]
    State25 = 25,

    [Description("41")]
    State26 = 26,

    [Description("42")]
    State27 = 27,

    [Description("43")]
    State28 = 28,

    [Description("44")]
    State29 = 29,

    [Description("46")]
    State30 = 30,

    [Description("50")]
    State31 = 31,

    [Description("51")]
    State32 = 32,

    [Description("54")]
    State33 = 33,

    [Description("56")]
    State34 = 34,

    [Description("61")]
    State35 = 35,

    [Description("71")]
    State36 = 36,

    [Description("73")]
    State37 = 37,

    [Description("74")]
    State38 = 38,

    [Description("75")]
    State39 = 39,

    [Description("81")]
    State40 = 40,

    [Description("84")]
    State41 = 41,

    /// <summary>
    /// From this member on, the codes are scattered, for example 52, then 82, then 57.
    /// </summary>
    [Description("52")]
    State42 = 42,

    [Description("82")]
    State43 = 43,

    [Description("57")]
    State44 = 44,

    [Description("87")]
    State45 = 45,

    [Description("33")]
    State46 = 46,

    [Description("48")]
    State47 = 47,

    [Description("58")]
    State48 = 48,

    [Description("88")]
    State49 = 49,

    [Description("53")]
    State50 = 50,

    [Description("62")]
    State51 = 51,

    [Description("19")]
    State52 = 52,

    [Description("69")]
    State53 = 53,

    [Description("49")]
    State54 = 54,

    [Description("83")]
    State55 = 55,

    [Description("76")]
    State56 = 56,

    [Description("77")]
    State57 = 57,

    [Description("80")]
    State58 = 58,

    [Description("86")]
    State59 = 59,

    /// <summary>
    /// Together with the next two members, this carries the only codes containing a letter, so a
    /// numeric parse of the code fails for these three.
    /// </summary>
    [Description("T1")]
    State60 = 60,

    [Description("T2")]
    State61 = 61,

    [Description("T3")]
    State62 = 62,

    /// <summary>
    /// Breaks the consecutive run 0 to 62 by sitting at 255, and carries code 99.
    /// </summary>
    [Description("99")]
    State63 = byte.MaxValue,
}
