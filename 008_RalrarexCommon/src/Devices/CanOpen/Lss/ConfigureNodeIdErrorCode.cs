/*
 * Result codes of the node-ID LSS protocol. Only 0x00 means success, and only 0xFF carries
 * AppendSpecError.
 */
using System.ComponentModel;
using Ralrarex.Common.Attributes;

namespace Ralrarex.Common.Devices.CanOpen.Lss;

[ErrorBaseMessage("Error during configure node ID protocol")]
public enum ConfigureNodeIdErrorCode : byte
{
    [Description("Protocol successfully completed")]
    ProtocolSuccessfullyCompleted = 0x00,

    [Description("Node ID out of range")]
    NidOutOfRange = 0x01,

    [Description("Implementation specific error")]
    [AppendSpecError]
    ImplementationSpecificErrorCode = 0xFF
}
