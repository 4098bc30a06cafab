/*
 * Flags for the dummy data types a device supports, one bit per type, each tagged with a Dummy000N
 * serialization key.
 */
using Ralrarex.Common.Utils;
using System;

namespace Ralrarex.Common.Import.CanOpen;

/// <summary>
/// Each member is a distinct bit, so Boolean | UInteger8 = 1 + 16 = 17 marks two types. The key
/// digits match DataType codes, e.g. Dummy0005 for Unsigned8.
/// </summary>
[Flags]
public enum DummyDataTypes
{
    [SerializationKey("Dummy0001")]
    Boolean = 0b_0000_0001,

    [SerializationKey("Dummy0002")]
    Integer8 = 0b_0000_0010,

    [SerializationKey("Dummy0003")]
    Integer16 = 0b_0000_0100,

    [SerializationKey("Dummy0004")]
    Integer32 = 0b_0000_1000,

    [SerializationKey("Dummy0005")]
    UInteger8 = 0b_0001_0000,

    [SerializationKey("Dummy0006")]
    UInteger16 = 0b_0010_0000,

    [SerializationKey("Dummy0007")]
    UInteger32 = 0b_0100_0000,
}
