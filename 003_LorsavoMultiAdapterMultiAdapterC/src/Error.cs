/*
 * Adapter error codes as returned in the first byte of the error-state read.
 */
namespace Lorsavo.MultiAdapter.MultiAdapterClientLibrary;

public enum Error
{
    None = 0x00,
    OverCurrent = 0x01,
    VoltageDrop  = 0x02
}
