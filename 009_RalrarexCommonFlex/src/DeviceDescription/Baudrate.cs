/*
 * Enumerates two baud rate options, stored as 0 and 1.
 */
namespace Ralrarex.Common.Flex.DeviceDescription
{
    public enum Baudrate
    {
        Baudrate1200 = 0,
        Baudrate9600 = 1
    }
}
