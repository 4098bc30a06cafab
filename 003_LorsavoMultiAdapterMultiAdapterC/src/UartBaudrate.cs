/*
 * Values are consecutive indices from 0x00 to 0x12 rather than rates; ConfigureSerialPort sends
 * the index, so Baudrate_9600 goes out as 0x04.
 */
namespace Lorsavo.MultiAdapter.MultiAdapterClientLibrary;

public enum UartBaudrate
{
    Baudrate_1200 = 0x00,
    Baudrate_1800 = 0x01,
    Baudrate_2400 = 0x02,
    Baudrate_4800 = 0x03,
    Baudrate_9600 = 0x04,
    Baudrate_14400 = 0x05,
    Baudrate_19200 = 0x06,
    Baudrate_28800 = 0x07,
    Baudrate_38400 = 0x08,
    Baudrate_56000 = 0x09,
    Baudrate_57600 = 0x0A,
    Baudrate_76800 = 0x0B,
    Baudrate_115200 = 0x0C,
    Baudrate_128000 = 0x0D,
    Baudrate_230400 = 0x0E,
    Baudrate_256000 = 0x0F,
    Baudrate_512000 = 0x10,
    Baudrate_1024000 = 0x11,
    Baudrate_2000000 = 0x12
}
