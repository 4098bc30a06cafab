/*
 * CAN bit rates from 10 to 1000 kbit/s, each with a display title and a description.
 */
using Ralrarex.Common.Utils;
using System;
using System.ComponentModel;

namespace Ralrarex.Common.Import.CanOpen;

/// <summary>
/// Flags: each rate is its own bit, so one value can hold several supported rates. For example,
/// BaudRate125 | BaudRate500 = 16 + 64 = 80. A value of 0 has no named member and means no rate is
/// set.
/// </summary>
[Flags]
public enum BaudRate
{
    [Title("Baud Rate 10")]
    [Description("10 kbit/s")]
    BaudRate10 = 1,
    [Title("Baud Rate 20")]
    [Description("20 kbit/s")]
    BaudRate20 = 2,
    [Title("Baud Rate 50")]
    [Description("50 kbit/s")]
    BaudRate50 = 4,
    [Title("Baud Rate 100")]
    [Description("100 kbit/s")]
    BaudRate100 = 8,
    [Title("Baud Rate 125")]
    [Description("125 kbit/s")]
    BaudRate125 = 16,
    [Title("Baud Rate 250")]
    [Description("250 kbit/s")]
    BaudRate250 = 32,
    [Title("Baud Rate 500")]
    [Description("500 kbit/s")]
    BaudRate500 = 64,
    [Title("Baud Rate 800")]
    [Description("800 kbit/s")]
    BaudRate800 = 128,
    [Title("Baud Rate 1000")]
    [Description("1000 kbit/s")]
    BaudRate1000 = 256,
}
