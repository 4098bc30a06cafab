/*
 * The byte written to the UART stop-bits identifier.
 */
namespace Lorsavo.MultiAdapter.MultiAdapterClientLibrary;

public enum UartStopbits
{
    One = 0x00,
    Two = 0x01
}
