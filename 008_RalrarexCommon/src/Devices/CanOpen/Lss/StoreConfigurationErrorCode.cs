/*
 * Result codes of the LSS store-configuration protocol. 0x00 is success, 0x01 and 0x02 are named
 * failures, and only 0xFF is marked with AppendSpecError.
 */
using System.ComponentModel;
using Ralrarex.Common.Attributes;

namespace Ralrarex.Common.Devices.CanOpen.Lss;

[ErrorBaseMessage("Error during store configuration protocol")]
public enum StoreConfigurationErrorCode : byte
{
    [Description("Protocol successfully completed")]
    ProtocolSuccessfullyCompleted = 0x00,

    [Description("Store configuration not supported")]
    StoreConfigurationNotSupported = 0x01,

    [Description("Storage media access error")]
    StorageMediaAccessError = 0x02,

    [Description("Implementation specific error")]
    [AppendSpecError]
    ImplementationSpecificErrorCode = 0xFF
}
