/*
 * Baud rates paired with one-byte identifier codes; the codes are not the rates themselves and
 * jump from 0x05 to 0x30.
 */
namespace Lorsavo.Sdl.SdlClientLibrary.Datalink.Uart;

public enum UartBaudrate
{
    Baudrate9600 = 0x01,
    Baudrate19200 = 0x02,
    Baudrate38400 = 0x03,
    Baudrate57600 = 0x04,
    Baudrate115200 = 0x05,
    Baudrate250000 = 0x30,
    Baudrate500000 = 0x31,
    Baudrate1000000 = 0x32,
    Baudrate2000000 = 0x33,
    Baudrate3000000 = 0x34
}
