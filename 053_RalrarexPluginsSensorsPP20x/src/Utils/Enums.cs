/*
 * Each enum lists the selectable offset steps for one analog output limit. A member's integer
 * value is the step index, counted consecutively from 0, and its Description attribute gives the
 * resulting level in mA or V as display text. Index 0 is always the base level, and each further
 * index moves the level by a fixed step of 0.25 or 0.10, up or down depending on the enum. Because
 * the values run without gaps, an integer step count converts to a member with a plain cast.
 */
using System.ComponentModel;

namespace Ralrarex.Plugins.Sensors.PP20x.Utils;

/// <summary>
/// Rises 0.25 mA per step from 20.00 mA; HighOffset4 gives 20.00 + 4 × 0.25 = 21.00 mA, and
/// HighOffset12 tops out at 23.00 mA.
/// </summary>
public enum OutputTypesUpper4To20mA
{
    [Description("20.00 mA")] HighOffset0 = 0,
    [Description("20.25 mA")] HighOffset1 = 1,
    [Description("20.50 mA")] HighOffset2 = 2,
    [Description("20.75 mA")] HighOffset3 = 3,
    [Description("21.00 mA")] HighOffset4 = 4,
    [Description("21.25 mA")] HighOffset5 = 5,
    [Description("21.50 mA")] HighOffset6 = 6,
    [Description("21.75 mA")] HighOffset7 = 7,
    [Description("22.00 mA")] HighOffset8 = 8,
    [Description("22.25 mA")] HighOffset9 = 9,
    [Description("22.50 mA")] HighOffset10 = 10,
    [Description("22.75 mA")] HighOffset11 = 11,
    [Description("23.00 mA")] HighOffset12 = 12,
}

/// <summary>
/// Holds the same thirteen levels as OutputTypesUpper4To20mA, 20.00 to 23.00 mA in 0.25 mA steps,
/// under LowOffset names.
/// </summary>
public enum OutputTypesLower20To4mA
{
    [Description("20.00 mA")] LowOffset0 = 0,
    [Description("20.25 mA")] LowOffset1 = 1,
    [Description("20.50 mA")] LowOffset2 = 2,
    [Description("20.75 mA")] LowOffset3 = 3,
    [Description("21.00 mA")] LowOffset4 = 4,
    [Description("21.25 mA")] LowOffset5 = 5,
    [Description("21.50 mA")] LowOffset6 = 6,
    [Description("21.75 mA")] LowOffset7 = 7,
    [Description("22.00 mA")] LowOffset8 = 8,
    [Description("22.25 mA")] LowOffset9 = 9,
    [Description("22.50 mA")] LowOffset10 = 10,
    [Description("22.75 mA")] LowOffset11 = 11,
    [Description("23.00 mA")] LowOffset12 = 12,
}

/// <summary>
/// Falls 0.10 mA per step from 4.00 mA; HighOffset9 gives 4.00 − 9 × 0.10 = 3.10 mA.
/// </summary>
public enum OutputTypesUpper20To4mA
{
    [Description("4.00 mA")] HighOffset0 = 0,
    [Description("3.90 mA")] HighOffset1 = 1,
    [Description("3.80 mA")] HighOffset2 = 2,
    [Description("3.70 mA")] HighOffset3 = 3,
    [Description("3.60 mA")] HighOffset4 = 4,
    [Description("3.50 mA")] HighOffset5 = 5,
    [Description("3.40 mA")] HighOffset6 = 6,
    [Description("3.30 mA")] HighOffset7 = 7,
    [Description("3.20 mA")] HighOffset8 = 8,
    [Description("3.10 mA")] HighOffset9 = 9,
}

/// <summary>
/// Holds the same ten levels as OutputTypesUpper20To4mA, 4.00 down to 3.10 mA, under LowOffset
/// names.
/// </summary>
public enum OutputTypesLower4To20mA
{
    [Description("4.00 mA")] LowOffset0 = 0,
    [Description("3.90 mA")] LowOffset1 = 1,
    [Description("3.80 mA")] LowOffset2 = 2,
    [Description("3.70 mA")] LowOffset3 = 3,
    [Description("3.60 mA")] LowOffset4 = 4,
    [Description("3.50 mA")] LowOffset5 = 5,
    [Description("3.40 mA")] LowOffset6 = 6,
    [Description("3.30 mA")] LowOffset7 = 7,
    [Description("3.20 mA")] LowOffset8 = 8,
    [Description("3.10 mA")] LowOffset9 = 9,
}

/// <summary>
/// Rises 0.25 V per step from 10.00 V across sixteen members; HighOffset15 gives 10.00 + 15 × 0.25
/// = 13.75 V.
/// </summary>
public enum OutputTypesUpper0To10V
{
    [Description("10.00 V")] HighOffset0 = 0,
    [Description("10.25 V")] HighOffset1 = 1,
    [Description("10.50 V")] HighOffset2 = 2,
    [Description("10.75 V")] HighOffset3 = 3,
    [Description("11.00 V")] HighOffset4 = 4,
    [Description("11.25 V")] HighOffset5 = 5,
    [Description("11.50 V")] HighOffset6 = 6,
    [Description("11.75 V")] HighOffset7 = 7,
    [Description("12.00 V")] HighOffset8 = 8,
    [Description("12.25 V")] HighOffset9 = 9,
    [Description("12.50 V")] HighOffset10 = 10,
    [Description("12.75 V")] HighOffset11 = 11,
    [Description("13.00 V")] HighOffset12 = 12,
    [Description("13.25 V")] HighOffset13 = 13,
    [Description("13.50 V")] HighOffset14 = 14,
    [Description("13.75 V")] HighOffset15 = 15,
}

/// <summary>
/// Has a single member, so this lower limit offers only 0.00 V.
/// </summary>
public enum OutputTypesLower0V
{
    [Description("0.00 V")] LowOffset0 = 0,
}

/// <summary>
/// Rises 0.10 V per step from 2.00 V; HighOffset15 gives 2.00 + 15 × 0.10 = 3.50 V.
/// </summary>
public enum OutputTypesUpper0To2V
{
    [Description("2.00 V")] HighOffset0 = 0,
    [Description("2.10 V")] HighOffset1 = 1,
    [Description("2.20 V")] HighOffset2 = 2,
    [Description("2.30 V")] HighOffset3 = 3,
    [Description("2.40 V")] HighOffset4 = 4,
    [Description("2.50 V")] HighOffset5 = 5,
    [Description("2.60 V")] HighOffset6 = 6,
    [Description("2.70 V")] HighOffset7 = 7,
    [Description("2.80 V")] HighOffset8 = 8,
    [Description("2.90 V")] HighOffset9 = 9,
    [Description("3.00 V")] HighOffset10 = 10,
    [Description("3.10 V")] HighOffset11 = 11,
    [Description("3.20 V")] HighOffset12 = 12,
    [Description("3.30 V")] HighOffset13 = 13,
    [Description("3.40 V")] HighOffset14 = 14,
    [Description("3.50 V")] HighOffset15 = 15,
}

/// <summary>
/// Rises 0.10 V per step from 4.50 V; HighOffset5 reaches 5.00 V, and HighOffset15 gives 6.00 V.
/// </summary>
public enum OutputTypesUpper0_5To4_5V
{
    [Description("4.50 V")] HighOffset0 = 0,
    [Description("4.60 V")] HighOffset1 = 1,
    [Description("4.70 V")] HighOffset2 = 2,
    [Description("4.80 V")] HighOffset3 = 3,
    [Description("4.90 V")] HighOffset4 = 4,
    [Description("5.00 V")] HighOffset5 = 5,
    [Description("5.10 V")] HighOffset6 = 6,
    [Description("5.20 V")] HighOffset7 = 7,
    [Description("5.30 V")] HighOffset8 = 8,
    [Description("5.40 V")] HighOffset9 = 9,
    [Description("5.50 V")] HighOffset10 = 10,
    [Description("5.60 V")] HighOffset11 = 11,
    [Description("5.70 V")] HighOffset12 = 12,
    [Description("5.80 V")] HighOffset13 = 13,
    [Description("5.90 V")] HighOffset14 = 14,
    [Description("6.00 V")] HighOffset15 = 15,
}

/// <summary>
/// Falls 0.10 V per step from 0.50 V; the list ends at LowOffset5, which reaches 0.00 V.
/// </summary>
public enum OutputTypesLower0_5To4_5V
{
    [Description("0.50 V")] LowOffset0 = 0,
    [Description("0.40 V")] LowOffset1 = 1,
    [Description("0.30 V")] LowOffset2 = 2,
    [Description("0.20 V")] LowOffset3 = 3,
    [Description("0.10 V")] LowOffset4 = 4,
    [Description("0.00 V")] LowOffset5 = 5,
}

/// <summary>
/// Rises 0.10 V per step from 5.00 V; HighOffset15 gives 5.00 + 15 × 0.10 = 6.50 V.
/// </summary>
public enum OutputTypesUpper5V
{
    [Description("5.00 V")] HighOffset0 = 0,
    [Description("5.10 V")] HighOffset1 = 1,
    [Description("5.20 V")] HighOffset2 = 2,
    [Description("5.30 V")] HighOffset3 = 3,
    [Description("5.40 V")] HighOffset4 = 4,
    [Description("5.50 V")] HighOffset5 = 5,
    [Description("5.60 V")] HighOffset6 = 6,
    [Description("5.70 V")] HighOffset7 = 7,
    [Description("5.80 V")] HighOffset8 = 8,
    [Description("5.90 V")] HighOffset9 = 9,
    [Description("6.00 V")] HighOffset10 = 10,
    [Description("6.10 V")] HighOffset11 = 11,
    [Description("6.20 V")] HighOffset12 = 12,
    [Description("6.30 V")] HighOffset13 = 13,
    [Description("6.40 V")] HighOffset14 = 14,
    [Description("6.50 V")] HighOffset15 = 15,
}

/// <summary>
/// Falls 0.10 V per step from 1.00 V over eleven members, ending at LowOffset10 with 0.00 V.
/// </summary>
public enum OutputTypesLower1To5V
{
    [Description("1.00 V")] LowOffset0 = 0,
    [Description("0.90 V")] LowOffset1 = 1,
    [Description("0.80 V")] LowOffset2 = 2,
    [Description("0.70 V")] LowOffset3 = 3,
    [Description("0.60 V")] LowOffset4 = 4,
    [Description("0.50 V")] LowOffset5 = 5,
    [Description("0.40 V")] LowOffset6 = 6,
    [Description("0.30 V")] LowOffset7 = 7,
    [Description("0.20 V")] LowOffset8 = 8,
    [Description("0.10 V")] LowOffset9 = 9,
    [Description("0.00 V")] LowOffset10 = 10,
}
