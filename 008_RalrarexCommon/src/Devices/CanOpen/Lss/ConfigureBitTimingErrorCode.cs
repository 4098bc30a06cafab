/*
 * Result codes of the bit-timing LSS protocol. Only 0x00 means success, and only 0xFF is marked
 * with AppendSpecError.
 */
using System.ComponentModel;
using Ralrarex.Common.Attributes;

namespace Ralrarex.Common.Devices.CanOpen.Lss;

[ErrorBaseMessage("Error during configure bit timing protocol")]
public enum ConfigureBitTimingErrorCode : byte
{
    [Description("Protocol successfully completed")]
    ProtocolSuccessfullyCompleted = 0x00,

    [Description("Bit timing / bit rate not supported")]
    BitTimingNotSupported = 0x01,

    [Description("Implementation specific error")]
    [AppendSpecError]
    ImplementationSpecificErrorCode = 0xFF
}
