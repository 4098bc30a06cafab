/*
 * Classifies CAN error frames and gives each kind a display label. None is 0, so an unset field of
 * this type reads as no error.
 */
using System.ComponentModel;

namespace Ralrarex.Common.Devices.Can;

public enum ErrorFrameType
{
    [Description("No error")]
    None = 0,

    [Description("Error")]
    Generic = 1,

    [Description("Bit error")]
    Bit = 2,

    [Description("Bit stuffing error")]
    BitStuffing = 3,

    [Description("Form error")]
    Form = 4,

    [Description("Acknowledgement error")]
    Acknowledgement = 5,

    [Description("CRC error")]
    Crc = 6,

    [Description("Unknown error")]
    Unknown = 7,

    [Description("Unspecified error")]
    Unspecified = 8
}
