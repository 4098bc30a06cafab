/*
 * CANopen object access types, numbered 0 to 6. Each member carries a SerializationKey string,
 * such as "rw" for ReadWrite or "const" for Constant.
 */
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.Import.CanOpen;

public enum AccessType
{
    [SerializationKey("")]
    Unknown = 0,
    [SerializationKey("rw")]
    ReadWrite = 1,
    [SerializationKey("wo")]
    WriteOnly = 2,
    [SerializationKey("ro")]
    ReadOnly = 3,
    [SerializationKey("const")]
    Constant = 4,
    [SerializationKey("rwr")]
    ReadWriteOnProcessInput = 5,
    [SerializationKey("rww")]
    ReadWriteOnProcessOutput = 6,
}
