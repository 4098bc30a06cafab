/*
 * The byte written to the UART parity identifier.
 */
namespace Lorsavo.MultiAdapter.MultiAdapterClientLibrary;

public enum UartParity
{
    None = 0x00,
    Odd = 0x01,
    Even = 0x02,
    Mark = 0x03,
    Space = 0x04
}
