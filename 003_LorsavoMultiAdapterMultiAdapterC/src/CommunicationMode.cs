/*
 * Device byte values for the adapter's communication mode, sent as the mode identifier's payload.
 */
namespace Lorsavo.MultiAdapter.MultiAdapterClientLibrary;

public enum CommunicationMode
{
    None = 0x00,
    SWIO = 0x01,
    IOLINK = 0x02,
    FLEX = 0x03,
    RS485 = 0x04
}
