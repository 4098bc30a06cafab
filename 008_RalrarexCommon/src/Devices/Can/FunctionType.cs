/*
 * Names the CANopen communication functions, each with a display label. Undefined (0) is the
 * default. The PDO values alternate transmit and receive, so TX PDO n is 3 + 2n and RX PDO n is 4
 * + 2n; for example, TPdo3 is 9 and RPdo3 is 10.
 */
using System.ComponentModel;

namespace Ralrarex.Common.Devices.Can;

public enum FunctionType
{
    [Description("Undefined")]
    Undefined = 0,

    [Description("NMT")]
    Nmt = 1,

    [Description("SYNC")]
    Sync = 2,

    [Description("EMCY")]
    Emcy = 3,

    [Description("TIME")]
    Time = 4,

    [Description("TX PDO 1")]
    TPdo1 = 5,

    [Description("RX PDO 1")]
    RPdo1 = 6,

    [Description("TX PDO 2")]
    TPdo2 = 7,

    [Description("RX PDO 2")]
    RPdo2 = 8,

    [Description("TX PDO 3")]
    TPdo3 = 9,

    [Description("RX PDO 3")]
    RPdo3 = 10,

    [Description("TX PDO 4")]
    TPdo4 = 11,

    [Description("RX PDO 4")]
    RPdo4 = 12,

    [Description("TX SDO")]
    TSdo = 13,

    [Description("RX SDO")]
    RSdo = 14,

    [Description("HEARTBEAT")]
    Heartbeat = 15,

    [Description("LSS")]
    Lss = 16
}
