/*
 * Marks whether an SDO transfer reads or writes: Read 0, Write 1.
 */
namespace Ralrarex.Common.Devices.Can;

public enum SdoDirection
{
    Read = 0,
    Write = 1
}
